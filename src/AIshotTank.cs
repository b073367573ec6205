/*
 * Drives a tank forward at speed and caps its child EnemyShoot at 3 rounds. Its shot count is
 * cleared every reloadTime seconds. For five seconds after being enabled it also drifts toward
 * negative z. After that it stops drifting and turns toward a yaw of 180 degrees.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIshotTank : MonoBehaviour
{
	public float speed;
	public float reloadTime;
	EnemyShoot enemyShoot;
	float clock;
	bool goRotation;
	
	public virtual void Start ()
	{
		enemyShoot = (EnemyShoot)GetComponentInChildren(typeof(EnemyShoot));
		enemyShoot.SetAmmoCapacity(3);
		goRotation = false;
		
	}
	
	public virtual void OnEnable ()
	{
		clock = 0;
		// Because OnEnable restarts this coroutine, a re-enabled tank goes through the five-second
		// drift again.
		StartCoroutine(ChangeRotation());
	}
	
	public virtual void Update ()
	{
		clock += Time.deltaTime;
		if (clock > reloadTime){
			clock = 0;
			enemyShoot.SetShots(0);
		}
		transform.Translate(Vector3.forward*Time.deltaTime*speed);
		if (goRotation)
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,180,0), Time.deltaTime*3);
		else
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - Time.deltaTime*2);
	}
	
	public virtual IEnumerator ChangeRotation ()
	{
		goRotation = false;
		yield return new WaitForSeconds(5);
		goRotation = true;
	}
	
}
