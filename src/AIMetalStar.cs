/*
 * Runs a small state machine for an enemy that waits, motionless and not firing, until EnemyData
 * allows movement. It then picks a side by the sign of x and heads across toward the other side,
 * turning on aimed fire once a player exists. OnEnable returns it to the waiting state.
 */
using UnityEngine;

public class AIMetalStar : MonoBehaviour {
	public float resetHorizontalSpeed;
	public float horizontalSpeed;
	
	private EnemyMove myMove;
	private Renderer myRenderer;
	private int moveStatus;
	private EnemyShoot myEnemyShoot;
	private SmoothLookAt myLookAt;
	private EnemyData myData;
	
	public void Start () {
		myMove = GetComponent<EnemyMove>();
		myData = GetComponent<EnemyData>();
		myRenderer = GetComponentInChildren<Renderer>();
		myEnemyShoot = GetComponentInChildren<EnemyShoot>();
		myLookAt = GetComponentInChildren<SmoothLookAt>();
	}
	
	public void OnEnable () {
		moveStatus = 0;
	}
	
	public void Update () {
		switch ( moveStatus ) {
			case 0:
				GetComponentInChildren<EnemyShoot>().enabled = false;
				myMove.SetXspeed( 0 );
				myMove.SetZspeed( 0 );
				if ( myData.GetCanMove() )
					moveStatus++;
				break;
			case 1:
				// An x of exactly 0 counts as the left side and takes the default branch.
				if ( transform.position.x > 0 ) {
					moveStatus = 2;
				}
				else {
					moveStatus = 3;
				}
				break;
			case 2:
				if ( transform.position.x > 10 ) {
					myMove.SetXspeed( horizontalSpeed * -1 );
					myMove.SetZspeed( 0 );
				} else {
					// Within 10 of the centre the path turns diagonal; with horizontalSpeed 4 the
					// x speed is -2 and the z speed is -4.
					myMove.SetXspeed( horizontalSpeed * -0.5f);
					myMove.SetZspeed(horizontalSpeed * -1);
				}
				MyTarget(myEnemyShoot.enabled);
				break;
			default :
				if ( transform.position.x < -10 ) {
					myMove.SetXspeed( horizontalSpeed );
					myMove.SetZspeed( 0 );
				} else {
					myMove.SetXspeed( horizontalSpeed * 0.5f );
					myMove.SetZspeed(horizontalSpeed * -1);
				}
				MyTarget(myEnemyShoot.enabled);
				break;
		}
	}
	
	public void MyTarget (bool aimedFireOn) {
		// Once shooting is on, this returns at once, so the look target is set only the first time
		// a player is found.
		if (aimedFireOn)
			return;
		if ( GameObject.FindGameObjectWithTag("Player") ) {
			myLookAt.target =  GameObject.FindGameObjectWithTag("Player").transform;
			myEnemyShoot.enabled = true;
		} 
		else {
			myEnemyShoot.enabled = false;
		}
	}
}
