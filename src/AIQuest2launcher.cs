/*
 * Runs the guns and laser of a launcher whose child Quest2Wall supplies its health. After a 4
 * second start, a laser burst and a side gun burst each repeat on a 4 second cycle while the wall
 * still has hit points.
 */
using UnityEngine;
using System.Collections;

public class AIQuest2launcher : MonoBehaviour {
	public EnemyShoot weaponSideL;
	public EnemyShoot weaponSideR;
	public PlayerWeaponLaser weaponLaser;
	
	private EnemyData wallED;
	private float wallHP;
	private bool laserCharged;
	private bool gunCharged;
	
	public void Start () {
		wallED = transform.FindChild("Quest2Wall").GetComponent<EnemyData>();
		StartCoroutine(WeaponConfig());
	}
	
	public void Update () {
		// A destroyed wall is switched off by EnemyData.TurnOff and counts as 0 HP, which stops new
		// bursts from starting.
		if ( wallED.gameObject.active )
			wallHP = wallED.GetHitPoints();
		else
			wallHP = 0;
			
		// Each flag is cleared as its coroutine starts, so at most one burst of each kind runs;
		// the coroutine sets the flag again when its cycle ends.
		if ( wallHP > 0 ) {
			if ( laserCharged ) {
				StartCoroutine(LaserAttack());
				laserCharged = false;
			}
			
			if ( gunCharged ) {
				StartCoroutine(ShootAttack());
				gunCharged = false;
			}
		}
	}
	
	public IEnumerator WeaponConfig () {
		laserCharged = false;
		gunCharged = false;
		weaponSideL.enabled = false;
		weaponSideR.enabled = false;
		weaponLaser.actived = false;
		yield return new WaitForSeconds(4);
		laserCharged = true;
		gunCharged = true;
	}

	public IEnumerator LaserAttack () {
		LineRenderer myLine = weaponLaser.gameObject.GetComponent<LineRenderer>();
		// Sets the beam's start and end width to 3.
		myLine.SetWidth(3,3);
		weaponLaser.actived = true;
		yield return new WaitForSeconds(2);
		weaponLaser.actived = false;
		yield return new WaitForSeconds(2);
		laserCharged = true;
	}
	
	public IEnumerator ShootAttack () {
		weaponSideL.enabled = true;
		weaponSideR.enabled = true;
		yield return new WaitForSeconds(2);
		weaponSideL.enabled = false;
		weaponSideR.enabled = false;
		yield return new WaitForSeconds(2);
		gunCharged = true;
	}
}
