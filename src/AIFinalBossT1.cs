/*
 * Runs a boss that first slides its parent along -Z to z -72 and then cycles through three timed
 * attack patterns. Update copies hit points into the shared health bar and advances clock; once in
 * position it starts Attack every frame. Only the run that sees clock above 8 resets it and plays
 * a pattern; the others find nothing to do and end. Each pattern picks the next attackType with
 * the integer Random.Range(1,4), which gives 1 to 3.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class AIFinalBossT1 : MonoBehaviour {

	public GameObject bonus;
	public GameObject launcherAmmo;
	public GameObject gunAmmo1;
	public GameObject gunAmmo2;
	public GameObject gunAmmo3;
	public Transform core;
	public Transform laserCenter;
	public PlayerWeaponLaser[] lasers;

	RotateInTime rotateInTime;
	GameObject laserFX;
	bool inPosition;
	GUIenemyHealth 	enemyHealth;
	EnemyData 		enemyData;
	float clock;
	int attackType;

	public void Start () {
		enemyHealth = (GUIenemyHealth)GameObject.Find("/FaseDados").GetComponent(typeof(GUIenemyHealth));
		enemyData = (EnemyData)GetComponent(typeof(EnemyData));
		rotateInTime = (RotateInTime)GetComponentInChildren(typeof(RotateInTime));
		rotateInTime.enabled = false;
		inPosition = false;
		// The ring effect is created once, parked under _Pool and deactivated, then reused by each
		// laser attack.
		laserFX = (GameObject)Instantiate(Resources.Load("_Explosions/powerRing"),core.gameObject.transform.position,Quaternion.identity);
		laserFX.transform.parent = GameObject.Find ("_Pool").transform;
		laserFX.SetActiveRecursively(false);
		clock = 0;
		// Starting at 3 makes the first attack the Duto pattern.
		attackType = 3;
		
		StartCoroutine(ActiveHealthBar());
		StartCoroutine(Bonus());
		LaserOff();

		// Smokes
		((ParticleSystem)GameObject.Find("Boss10MotherShip/SmokeRed").GetComponent(typeof(ParticleSystem))).enableEmission = false;
		((ParticleSystem)GameObject.Find("Boss10MotherShip/SmokeGreen").GetComponent(typeof(ParticleSystem))).enableEmission = false;
		((ParticleSystem)GameObject.Find("Boss10MotherShip/SmokeBlue").GetComponent(typeof(ParticleSystem))).enableEmission = false;
	}

	public void Update () {
		enemyHealth.SetCurHealth(enemyData.GetHitPoints());

		// Mover ate o player entrar na tela
		if (!inPosition){
			// Moves 6 units per second; on arrival the position is snapped to exactly -72 to drop
			// the last frame's overshoot, and PulsePosition is turned on.
			if (transform.parent.position.z > -72) {
				Vector3 position = transform.parent.position;
				position.z -= Time.deltaTime*6;
				
				transform.parent.position = position;
			} else {
				inPosition = true;
				((PulsePosition)transform.parent.gameObject.GetComponent(typeof(PulsePosition))).enabled = true;
				
				Vector3 position = transform.parent.position;
				position.z = -72;
				
				transform.parent.position = position;
			}
		}
		
		clock += Time.deltaTime;

		if (inPosition) StartCoroutine(Attack());
	}

	public IEnumerator Attack () {
		float laserRotation = 0;
		switch(attackType){
		
			// Ataque 1: Laser
			case 1:
				if(clock > 8) {
					clock = 0;
					laserFX.SetActiveRecursively(true);
					laserFX.transform.position = core.gameObject.transform.position;
					laserFX.transform.Find("Modelo").transform.localScale = new Vector3(8,8,1);
					// Timeline from the clock reset: 1 s ring, 2 s sweep at rotateY 40, 2 s back
					// at -40, then 1 s with lasers off, 6 s in all.
					yield return new WaitForSeconds(1);
					laserCenter.rotation = Quaternion.Euler(0,45,0);

					rotateInTime.enabled = true;

					rotateInTime.rotateY = 40;
					LaserOn();			
					yield return new WaitForSeconds(2);

					rotateInTime.rotateY = -40;
					yield return new WaitForSeconds(2);

					LaserOff();
					yield return new WaitForSeconds(1);
					rotateInTime.enabled = false;
					laserCenter.rotation = Quaternion.Euler(0,45,0);
					attackType = UnityEngine.Random.Range(1,4);
				}
			break;
			
			// Ataque 2: Bombas Laterais
			case 2:
				if(clock > 8) {
				clock = 0;
				laserRotation = 100;
				// Yaws 120, 140 and so on up to 240 in 20-degree steps, one shot every 0.5 s.
				for(int i=0;i<7;i++){
					laserRotation += 20;
					Instantiate(gunAmmo1,core.position,Quaternion.Euler(0,laserRotation,0));
					yield return new WaitForSeconds(0.5f);
				}
				laserRotation = 260;
				// Then yaws 250 down to 190 in 10-degree steps.
				for(int i=0;i<7;i++){
					laserRotation -= 10;
					Instantiate(gunAmmo1,core.position,Quaternion.Euler(0,laserRotation,0));
					yield return new WaitForSeconds(0.5f);
				}
				// The volleys and this pause take the whole 8 s, so the next attack is picked
				// before the pause, in time for the next start.
				attackType = UnityEngine.Random.Range(1,4);
				yield return new WaitForSeconds(1);
			}
			break;

			// Ataque 3: Duto
			case 3:
				if(clock > 8) {
					clock = 0;
					GameObject go=null;

					for(int i=0;i<4;i++){
						laserRotation += 20;
						// Each of the four rounds fires a gunAmmo2 pair with PulsePosition speeds
						// 2 and -2, then after 1.5 s one gunAmmo3; the rounds take 6 s.
						go = (GameObject)Instantiate(gunAmmo2,core.position,Quaternion.Euler(0,180,0));
						((PulsePosition)go.GetComponentInChildren(typeof(PulsePosition))).speed = 2;
						go = (GameObject)Instantiate(gunAmmo2,core.position,Quaternion.Euler(0,180,0));
						((PulsePosition)go.GetComponentInChildren(typeof(PulsePosition))).speed = -2;
						yield return new WaitForSeconds(1.5f);
						go = (GameObject)Instantiate(gunAmmo3,core.position,Quaternion.Euler(0,180,0));
					}
					attackType = UnityEngine.Random.Range(1,4);
				}
			break;

			default:
				// Any attackType outside 1 to 3 switches the lasers off and picks a valid one at
				// once.
				LaserOff();
				attackType = UnityEngine.Random.Range(1,4);
			break;
		}
	}

	public IEnumerator ActiveHealthBar () {
		yield return null;
		enemyHealth.SetMaxHealth(enemyData.GetResetHitPoints());
		enemyHealth.SetIsEnabled(true);
	}
	public IEnumerator Bonus () {
		// With a bonus prefab set, seven drops come 2.5 s apart at z 90, at x -10 for even i and x
		// 10 for odd i: four left, three right.
		if (bonus){
		for(int i=0;i<7;i++){

			yield return new WaitForSeconds(2.5f);
			if (i%2==0) Instantiate(bonus,new Vector3(-10,5,90),Quaternion.identity);
			else Instantiate(bonus,new Vector3(10,5,90),Quaternion.identity);
		}
		}
	}

	public void LaserOff () {
		foreach (PlayerWeaponLaser laser in lasers){
			laser.actived = false;
		}
	}

	public void LaserOn  () {
		foreach (PlayerWeaponLaser laser in lasers){
			laser.actived = true;
		}
	}

}
