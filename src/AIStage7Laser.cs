/*
 * Times a laser attack from when the object is enabled. The laser stays off until attackDelay;
 * then the object drops to y = 5 and moves along -z at 12, the beam comes on 1.25 seconds later,
 * and the two emitters spread apart until clock reaches moveTime. Leaving the z range 0 to 95
 * parks and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class AIStage7Laser : MonoBehaviour {
	public PlayerWeaponLaser laser;
	public Transform laserT1;
	public Transform laserT2;
	public float zSpeed;
	public float xSpeed;
	public float attackDelay;
	public float moveTime;
	public bool checkArea = true;
	
	private bool once;
	private float clock;
	
	public void OnStart () {
		laser.actived = false;
		once = false;
	}
	
	public void OnDisable () {
		clock = 0;
		once = false;
		if ( laserT1 ) {
			Vector3 pos1 = laserT1.localPosition;
			pos1.x = -4;
			laserT1.localPosition = pos1;
		}
		if ( laserT2 ) {
			Vector3 pos2 = laserT2.localPosition;
			pos2.x = 4;
			laserT2.localPosition = pos2;
		}
	}
	
	public void FixedUpdate () {
		clock += Time.deltaTime;
		
		if ( laser && clock < attackDelay )
			laser.actived = false;

		if ( clock >= attackDelay && !once ) {
			once = true;
			Vector3 pos = transform.position;
			pos.y = 5;
			transform.position = pos;
			zSpeed = -12;
			StartCoroutine(FXon());
		}
		
		// clock is not reset at attackDelay, so spreading lasts moveTime minus attackDelay
		// seconds; with 1 and 3 and xSpeed 2, each emitter travels 4 units.
		if ( clock < moveTime && once ) {
			Vector3 pos1 = laserT1.position;
			pos1.x = laserT1.position.x - xSpeed * Time.deltaTime;
			laserT1.position = pos1;
			Vector3 pos2 = laserT2.position;
			pos2.x = laserT2.position.x + xSpeed * Time.deltaTime;
			laserT2.position = pos2;
		}
				
		Vector3 posZ = transform.position;
		posZ.z = transform.position.z + zSpeed * Time.deltaTime;
		transform.position = posZ;
		
		if ( checkArea ) {
			if ( transform.position.z <= 95 && transform.position.z >= 0 ) {
					return;
			}

			DisableMe();
		}
	}
	
	public IEnumerator FXon () {
		yield return new WaitForSeconds(1.25f);
		laser.actived = true;
	}
	
	public void DisableMe () {
		laser.actived = false;
		once = false;
		transform.position = new Vector3(0,400,50);
		gameObject.SetActiveRecursively(false);
		zSpeed = 0;
	}
}
