using UnityEngine;

[System.Serializable]
public class PlayerMissileControl : MonoBehaviour {
	
	public float xspeed;
	
	/// <summary>
	/// Sideways drift in world x, in units per second as EnemyMove's; forward travel is left to
	/// the projectile's own script.
	/// </summary>
	public virtual void Update () {
		transform.position = new Vector3(transform.position.x + xspeed * Time.deltaTime, transform.position.y, transform.position.z);
	}
	
	public virtual void SetXspeed (float sp) {
		xspeed = sp;
	}
}
