/*
 * Flies an enemy that holds still until EnemyData lets it move. It then takes a z speed based on
 * its z position and accelerates sideways toward the side opposite its start, capped at
 * resetHorizontalSpeed either way. Its weapon is held off for 0.9 seconds after each enable.
 */
using UnityEngine;
using System.Collections;

public class AIWingShooter : MonoBehaviour {
	public float deltaSpeed;
	public float resetHorizontalSpeed;
	public float forwardSpeed;
	public EnemyShoot weapon;

	private EnemyMove myMove;
	private float horizontalSpeed;
	private int moveStatus;
	private bool goRight;
	private EnemyData myData;
	
	public void Start () {
		myMove = GetComponent<EnemyMove>();
		myData = GetComponent<EnemyData>();
	}
	
	public void OnEnable () {
		moveStatus = 0;
		horizontalSpeed = resetHorizontalSpeed;
		StartCoroutine(WeaponConfig());
	}
	
	public void Update () {
		switch ( moveStatus ) {
			case 0:
				myMove.SetXspeed( 0 );
				myMove.SetZspeed( 0 );
				if ( myData.GetCanMove() )
					moveStatus++;
				break;
			case 1:
				if ( transform.position.x <= 0 ) {
					moveStatus = 2;
					myMove.SetZspeed(forwardSpeed);
				}
				else {
					moveStatus = 3;
					myMove.SetZspeed(forwardSpeed);
				}
				
				// This test overrides the z speeds set just above: beyond z 40 it moves at
				// -forwardSpeed, otherwise at deltaSpeed.
				if ( transform.position.z > 40 )
					myMove.SetZspeed(forwardSpeed * -1);
				else
					myMove.SetZspeed(deltaSpeed);
				break;
			case 2:
				if ( myMove.GetXspeed() < resetHorizontalSpeed )
					if ( transform.position.z < 80 )
						myMove.SetXspeed(myMove.GetXspeed() + deltaSpeed * Time.deltaTime);
				break;
			default :
				if ( myMove.GetXspeed() > resetHorizontalSpeed * -1)
					if ( transform.position.z < 80 )
						myMove.SetXspeed(myMove.GetXspeed() - deltaSpeed * Time.deltaTime);
				break;
		}
		
		if ( myMove.GetXspeed() < resetHorizontalSpeed * -1 )
			 myMove.SetXspeed(resetHorizontalSpeed * -1);

		if ( myMove.GetXspeed() > resetHorizontalSpeed )
			 myMove.SetXspeed(resetHorizontalSpeed);
	}
	
	public IEnumerator WeaponConfig () {
		weapon.enabled = false;
		yield return new WaitForSeconds(0.9f);
		weapon.enabled = true;
	}
}
