/*
 * Runs a boss that stays idle until ActiveMe sets activeMe; two seconds later the health bar is
 * shown. From then Update copies hit points to the bar, slides the parent to z -101.5 at 6 units
 * per second, and then starts Attack every frame, where the clock gate above 8 lets one pattern
 * run per period. attackType starts at 4, which falls into default, so the first pattern is chosen
 * at random.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class AIFinalBossT2 : MonoBehaviour {
	public GameObject gunAmmo1;
	public GameObject gunAmmo2;
	public GameObject gunAmmo3;
	/// <summary>
	/// guns needs at least five entries: index 0 feeds the middle bombs, and 1 to 4 the bombs and
	/// double shots.
	/// </summary>
	public Transform[] guns;
	
	bool activeMe;
	bool inPosition;
	GUIenemyHealth 	enemyHealth;
	EnemyData 		enemyData;
	float clock;
	int attackType;

	public void Start () {
		enemyHealth = (GUIenemyHealth)GameObject.Find("/FaseDados").GetComponent(typeof(GUIenemyHealth));
		enemyData = (EnemyData)GetComponent(typeof(EnemyData));
		inPosition = false;
		
		activeMe = false;
		clock = 0;
		attackType = 4;
	}

	public void Update () {
		if (!activeMe) return;
		enemyHealth.SetCurHealth(enemyData.GetHitPoints());

		// Mover ate o player entrar na tela
		if (!inPosition){
			if (transform.parent.position.z > -101.5f) {
				Vector3 position = transform.parent.position;
				position.z -= Time.deltaTime*6;
				
				transform.parent.position = position;
			} else {
				inPosition = true;
				((PulsePosition)transform.parent.gameObject.GetComponent(typeof(PulsePosition))).enabled = true;
				
				Vector3 position = transform.parent.position;
				position.z = -101.5f;
				
				transform.parent.position = position;
			}
		}
		
		clock += Time.deltaTime;

		if (inPosition) StartCoroutine(Attack());
	}

	public IEnumerator Attack () {
		GameObject go=null;
		switch(attackType){

			// Ataque 1: Bombas
			case 1:
				if(clock > 8) {
					clock = 0;
				
					int i =0;
					// Three rounds, each a bomb at guns[1] with tempo 0.55 and then one at guns[3]
					// with tempo 2.15, 1 s apart; 6 s in all.
					while(i<3){
						go = (GameObject)Instantiate(gunAmmo3,guns[1].position,Quaternion.Euler(0,180,0));
						((TimeBomb)go.GetComponentInChildren(typeof(TimeBomb))).tempo = 0.55f;

						yield return new WaitForSeconds(1);
						
						go = (GameObject)Instantiate(gunAmmo3,guns[3].position,Quaternion.Euler(0,180,0));
						((TimeBomb)go.GetComponentInChildren(typeof(TimeBomb))).tempo = 2.15f;
						yield return new WaitForSeconds(1);
					
						i++;
					}	
					attackType = UnityEngine.Random.Range(1,4);
				}
			break;
			
			// Ataque 2: Tiro duplo
			case 2:
				if(clock > 8) {
					clock = 0;
				
					int i =0;
					// Five rounds of pairs from guns 1 and 2, then 3 and 4, 0.75 s apart: 7.5 s,
					// under the 8 s gate.
					while(i<5){

						Instantiate(gunAmmo2,guns[1].position,Quaternion.Euler(0,180,0));
						Instantiate(gunAmmo2,guns[2].position,Quaternion.Euler(0,180,0));
					
						yield return new WaitForSeconds(0.75f);
						
						Instantiate(gunAmmo2,guns[3].position,Quaternion.Euler(0,180,0));
						Instantiate(gunAmmo2,guns[4].position,Quaternion.Euler(0,180,0));

						yield return new WaitForSeconds(0.75f);

						i++;
					}
					attackType = UnityEngine.Random.Range(1,4);
				}
			break;

			// Ataque 3: Bombas no meio
			case 3:
				if(clock > 8) {
					clock = 0;
				
					float bombRotation;
					
					for(int i =0; i<12; i++){

						bombRotation = 135;
						// The integer Range gives 0 to 89, so yaws run from 135 to 224 degrees;
						// tempo is a float from 0.5 to 2.5. Twelve bombs 0.5 s apart take 6 s.
						bombRotation += UnityEngine.Random.Range(0, 90);

						go = (GameObject)Instantiate(gunAmmo1,guns[0].position,Quaternion.Euler(0,bombRotation,0));
						((TimeBomb)go.GetComponentInChildren(typeof(TimeBomb))).tempo = UnityEngine.Random.Range(0.5f, 2.5f);
						
						yield return new WaitForSeconds(0.5f);
					}

					attackType = UnityEngine.Random.Range(1,4);
				}
			break;

			default:
				attackType = UnityEngine.Random.Range(1,4);
			break;
		}
	}

	public IEnumerator ActiveHealthBar () {
		yield return null;
		enemyHealth.SetMaxHealth(enemyData.GetResetHitPoints());
		enemyHealth.SetIsEnabled(true);
	}

	public IEnumerator ActiveMe () {
		activeMe = true;
		yield return new WaitForSeconds(2);

		StartCoroutine(ActiveHealthBar());
	}
}
