/*
 * Slides a target toward targetZ at 20 units per second, detached from its parent, and reports
 * each disable to the countdown in CheckShoot.
 */
using UnityEngine;

public class TutorialEnemy : MonoBehaviour {

	public float targetZ;
	
	CheckShoot myCheck;
	
	public void  Start (){
		myCheck = (CheckShoot)GameObject.Find("CheckShoot").GetComponent(typeof(CheckShoot));
	}
	
	public void  Update (){
		transform.parent = null;
		if(transform.position.z > targetZ){
			Vector3 pos = transform.position;
			pos.z -= 20 * Time.deltaTime;
			transform.position = pos;
		}
	}
		
	public void  OnDisable (){
		if(myCheck)
			myCheck.ReduceEnemyNumber();
	}
}
