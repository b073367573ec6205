/*
 * Drives a capital ship's weapons: a star turret that stays off until its look-at helper has a
 * target, a laser volley about every six seconds, and a frontal laser shown only near the centre.
 * Update first looks for the Player-tagged object to aim at, then enables the turret once a target
 * is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIBattleshipGreen : MonoBehaviour {
	
	public bool horizontalMove;
	public EnemyShoot starShoot;
	public GameObject laserShoot;
	public Transform[] laserCannons;
	
	private GameObject laserFrontal;
	private float clock;
	private SmoothLookAt myLookAt;
	
	public virtual void Start () {
		// myLookAt is fetched only when starShoot is set, and Update reads it only under the same
		// check.
		if (starShoot) {
			myLookAt = GetComponentInChildren(typeof(SmoothLookAt)) as SmoothLookAt;
			starShoot.enabled = false;
		}
		clock = 0;
		if (gameObject.name == "BattleshipHBlue(Clone)") {
			laserFrontal = transform.FindChild("LaserFrontal").gameObject;
		}
	}
	
	public virtual void Update () {
		GameObject player = null;
		if (starShoot){
			if (!myLookAt.GetTarget()){
				player = GameObject.FindGameObjectWithTag("Player");
				if (player) myLookAt.SetTarget(player.transform);
			}
			else starShoot.enabled = true;		
		}
		
		clock += Time.deltaTime;
		if (clock > 6) {
			clock = 0;
			if (horizontalMove) StartCoroutine(Shoot());
			else StartCoroutine(ShootCannons());
		}
		if (laserFrontal){
			if (transform.position.x < -20 || transform.position.x > 20)
				laserFrontal.active = false;
			else laserFrontal.active = true;
		}
	}
	
	public virtual IEnumerator Shoot () {
		foreach (Transform t in laserCannons) {
			Instantiate(laserShoot, t.position, t.rotation);
			yield return new WaitForSeconds(0.5F);
		}
	}
	
	public virtual IEnumerator ShootCannons () {
		GameObject shot = null;
		float dtime = 0.25F;
		foreach (Transform t in laserCannons) {
			shot = Instantiate(laserShoot, t.position, t.rotation) as GameObject;
			(shot.gameObject.GetComponentInChildren(typeof(ChangeRotationInTime))as ChangeRotationInTime).timeDelay = dtime;
			// Each later shot gets a longer rotation delay: 0.25, 0.75 and 1.25 seconds for three
			// cannons.
			dtime += 0.5F;
			yield return new WaitForSeconds(0.5F);
		}
	}
}
