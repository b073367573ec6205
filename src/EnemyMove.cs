/*
 * Moves an enemy at constant x and z speeds each frame. When it leaves the box x -40..40, z
 * -20..135, it is turned off through its EnemyData so the pool can reuse it.
 */
using UnityEngine;

[System.Serializable]
public class EnemyMove : MonoBehaviour {
	
	public float xspeed;
	public float zspeed;
	public bool checkArea;
	
	public EnemyMove () {
		// Area checking is on by default; EnemyData reads this flag to ignore hits outside its own
		// z range.
		checkArea = true;
	}
	
	public virtual void Update () {
		transform.position = new Vector3(transform.position.x + xspeed * Time.deltaTime, transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + zspeed * Time.deltaTime);
		if (transform.position.z < -20 || transform.position.z > 135 || transform.position.x < -40 || transform.position.x > 40) {
			if (checkArea && (EnemyData)gameObject.GetComponent(typeof(EnemyData)))(gameObject.GetComponent(typeof(EnemyData))as EnemyData).StartCoroutine((gameObject.GetComponent(typeof(EnemyData))as EnemyData).TurnOff());
		}
	}
	
	public virtual void SetXspeed (float sp) {
		xspeed = sp;
	}
	
	public virtual void SetZspeed (float sp) {
		zspeed = sp;
	}
	
	public virtual float GetXspeed () {
		return xspeed;
	}
	
	public virtual float GetZspeed () {
		return zspeed;
	}
	
	public virtual bool GetCheckArea () {
		return checkArea;
	}
}
