/*
 * Cycles a set of lasers: off for attackDelay seconds, then on for attackTime seconds, repeating,
 * with clock zeroed at each switch.
 */
using UnityEngine;

public class AILaserV : MonoBehaviour {
	
	public PlayerWeaponLaser[] lasers;
	public float attackDelay;
	public float attackTime;
	public bool checkArea = true;
	
	private bool once;
	private float clock;
	
	public void OnStart () {
		LaserOff();
		once = false;
	}
	
	public void OnDisable () {
		LaserOff();
		clock = 0;
		once = false;
	}
	
	public void Update () {
		clock += Time.deltaTime;
		
		if ( clock >= attackDelay && !once ) {
			LaserOn();
			clock = 0;
			once = true;
		}
		
		if ( clock >= attackTime && once ) {
			LaserOff();
			clock = 0;
			once = false;
		}
		
		// With checkArea set, being in the z band 18 to 85 with x at or beyond ±24 forces the
		// lasers off and restarts the off phase.
		if ( checkArea )
			if ( transform.position.z <= 85 && transform.position.z >= 18 )
				if ( transform.position.x <= -24 || transform.position.x >= 24 ) {
					LaserOff();
					clock = 0;
					once = false;
				}
	}
	
	public void LaserOff () {
		foreach( PlayerWeaponLaser l in lasers ) {
			l.actived = false;
		}
	}
	
	public void LaserOn () {
		foreach ( PlayerWeaponLaser l in lasers ) {
			l.actived = true;
		}
	}
}
