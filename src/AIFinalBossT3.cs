/*
 * Drives a final boss that stays idle until the ActiveMe coroutine runs. It then slides its parent
 * along -z to a fixed line, turns on the parent's PulsePosition, and fires one of three randomly
 * chosen gun patterns about every 8 seconds. While active, Update copies EnemyData hit points into
 * the shared GUIenemyHealth bar each frame. Once in position, it starts Attack every frame, and
 * the shared clock and attackType fields decide whether that call fires.
 */
using UnityEngine;
using System.Collections;

public class AIFinalBossT3 : MonoBehaviour {
	public GameObject gunAmmo1;
	public GameObject gunAmmo2;
	public GameObject gunAmmo3;
	public Transform[] guns;

	private bool activeMe;
	private bool inPosition;
	private GUIenemyHealth enemyHealth;
	private EnemyData enemyData;
	private float clock;
	private int attackType;

	public void Start() {
		enemyHealth = GameObject.Find( "/FaseDados").GetComponent<GUIenemyHealth>();
		enemyData = GetComponent<EnemyData>();
		inPosition = false;
        activeMe = false;
        clock = 0;
        // 4 matches none of the three patterns, so the first Attack call falls to default and
        // picks 1 to 3, since Random.Range with ints excludes the upper bound.
        attackType = 4;
	}
	
	public void Update() {
		if ( !activeMe )
			return;
		
		enemyHealth.SetCurHealth( enemyData.GetHitPoints() );
		
		if ( !inPosition ) {
			if ( transform.parent.position.z > -166 ) {
				Vector3 pos = transform.parent.position;
				// The parent moves 6 units per second; the else branch then snaps it to exactly
				// -166, which removes any overshoot from the last frame.
				pos.z = transform.parent.position.z - Time.deltaTime * 6;
				transform.parent.position = pos;
			} else {
				inPosition = true;
				transform.parent.gameObject.GetComponent<PulsePosition>().enabled = true;
				Vector3 pos = transform.parent.position;
				pos.z = -166;
				transform.parent.position = pos;
			}
		}
		
		clock += Time.deltaTime;
		
		// Most of these calls return at once: a burst fires only after clock passes 8, and clock
		// is zeroed before the first yield, so calls in the following frames see a small clock.
		if ( inPosition )
			StartCoroutine( Attack() );
	}
	
	public IEnumerator Attack() {
		GameObject go;
		int gunIndex;
        switch ( attackType ) {
            case 1:
                if ( clock > 8 ) {
                    clock = 0;
                    for ( int i = 0; i < 12; i++ ) {
                        go = (GameObject)Instantiate( gunAmmo1, guns[0].position, guns[0].rotation );
                        go = (GameObject)Instantiate( gunAmmo1, guns[1].position, guns[1].rotation );
                        yield return new WaitForSeconds( 0.5f );
                    }
                    attackType = Random.Range( 1, 4 );
                }
                break;
            case 2:
                if ( clock > 8 ) {
                    clock = 0;
                    for ( int j = 0; j < 5; j++ ) {
                        gunIndex = 0;
                        foreach ( Transform gun in guns ) {
                            // Indices 0 and 1 are left to pattern 1, which fires from only those
                            // two guns.
                            if ( gunIndex > 1 ) {
                                Instantiate( gunAmmo2, gun.position, gun.rotation );
                            }
                            gunIndex++;
                        }
                        yield return new WaitForSeconds( 0.75f );
                    }
                    attackType = Random.Range( 1, 4);
                }
				break;
			case 3:
				if ( clock > 8 ) {
					clock = 0;
					for ( int i = 0; i < 29; i++ ) {
						gunIndex = 0;
						foreach ( Transform gun in guns ) {
							if ( gunIndex > 1) {
								Instantiate( gunAmmo3, gun.position, gun.rotation );
							}
							gunIndex++;
						}
						yield return new WaitForSeconds( 0.25f );
					}
					attackType = Random.Range( 1, 4 );
				}
				break;
			default :
				attackType = Random.Range( 1, 4 );
				break;
		}
	}
	
	public IEnumerator ActiveHealthBar() {
		yield return null;
		enemyHealth.SetMaxHealth( enemyData.GetResetHitPoints() );
		enemyHealth.SetIsEnabled( true );
	}
	
	public IEnumerator ActiveMe() {
		activeMe = true;
		yield return new WaitForSeconds( 2 );
		StartCoroutine( ActiveHealthBar() );
		
	}
}
