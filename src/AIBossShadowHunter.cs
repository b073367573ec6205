/*
 * Runs a boss whose path is timed by moveClock and whose attacks rotate by a stored type that
 * starts at 3, uses an 8 s clock gap for every type, and draws a fresh RandomNumber after each
 * attack or on an out-of-range type. Update sets speeds from the current moveClock window and
 * starts an Attack coroutine every frame; only the first one past the gap fires, since it zeroes
 * clock. Launchers are indexed directly, so sideLaunchers needs four entries and midLaunchers two.
 */
using System;
using UnityEngine;

[Serializable]
public class AIBossShadowHunter : MonoBehaviour
{
	private float clock;

	private float moveClock;

	private float myPosZ;

	private EnemyMove myMove;

	private EnemyData enemyData;

	private GUIenemyHealth enemyHealth;

	private RandomNumber random;

	private int attackType;

	public GameObject enemyShot;

	public GameObject enemyGuidedM;

	public GameObject slowMotionShot;

	public GameObject boss5ShotGreen;

	public GameObject boss5ShotRed;

	public GameObject boss5ShotBlue;

	public Transform[] midLaunchers;

	public Transform[] sideLaunchers;

	public virtual void Start()
	{
		myMove = (EnemyMove)GetComponentInChildren(typeof(EnemyMove));
		enemyData = (EnemyData)GetComponent(typeof(EnemyData));
		enemyHealth = (GUIenemyHealth)GameObject.Find("/FaseDados").GetComponent(typeof(GUIenemyHealth));
		random = (RandomNumber)GetComponent(typeof(RandomNumber));
		StartCoroutine(ActiveHealthBar());
		clock = 0f;
		moveClock = 0f;
		attackType = 3;
	}

	public virtual void Update()
	{
		enemyHealth.SetCurHealth(enemyData.GetHitPoints());
		float firstStep = 4f;
		float secondStep = 8f;
		float thirdStep = 16f;
		float lastStep = 20f;
		// Windows: 4–8 s moves x +2, z -2; 8–16 s x -2, z 0; 16–20 s x +2, z +2. Over one 16 s
		// loop that is x +8, -16, +8 and z -8, 0, +8, so the boss ends each loop where it began
		// it.
		if (!(moveClock < firstStep) && !(moveClock >= secondStep))
		{
			myMove.SetXspeed(2f);
			myMove.SetZspeed(-2f);
		}
		else
		{
			if (!(moveClock < secondStep) && !(moveClock >= thirdStep))
			{
				myMove.SetXspeed(-2f);
				myMove.SetZspeed(0f);
			}
			else
			{
				if (!(moveClock < thirdStep) && !(moveClock >= lastStep))
				{
					myMove.SetXspeed(2f);
					myMove.SetZspeed(2f);
				}
				else
				{
					if (!(moveClock < lastStep))
					{
						// At 20 s the clock goes back to 4 and no speed is set this frame, so the
						// last window's speeds carry over for one more frame.
						moveClock = firstStep;
					}
					else
					{
						// Before 4 s only the z speed is set, to -6, and the x speed stays as it
						// was; this approach runs once, since the loop restarts at 4.
						myMove.SetZspeed(-6f);
					}
				}
			}
		}
		StartCoroutine(Attack());
		clock += Time.deltaTime;
		moveClock += Time.deltaTime;
	}

	public virtual System.Collections.IEnumerator Attack()
	{
		GameObject shot = null;
		int currentAttack = attackType;
		if (currentAttack == 1)
		{
			if (!(clock <= 8f))
			{
				clock = 0f;
				int volley = 0;
				// The rounds take the whole 8 s clock gap, so the next attack is picked first.
				attackType = random.GetRandomNumber();
				// Four rounds, each outer launchers 0 and 3 then after 1 s inner launchers 1 and
				// 2.
				while (volley < 4)
				{
					Instantiate(enemyShot, sideLaunchers[0].position, sideLaunchers[0].rotation);
					Instantiate(enemyShot, sideLaunchers[3].position, sideLaunchers[3].rotation);
					yield return new WaitForSeconds(1f);
					// Only the inner pair gets a TimeBomb tempo of 0.5; the outer pair keeps the
					// value from the prefab.
					shot = (GameObject)Instantiate(enemyShot, sideLaunchers[1].position, sideLaunchers[1].rotation);
					((TimeBomb)shot.GetComponent(typeof(TimeBomb))).tempo = 0.5f;
					shot = (GameObject)Instantiate(enemyShot, sideLaunchers[2].position, sideLaunchers[2].rotation);
					((TimeBomb)shot.GetComponent(typeof(TimeBomb))).tempo = 0.5f;
					yield return new WaitForSeconds(1f);
					volley++;
				}
			}
		}
		else if (currentAttack == 2)
		{
			if (!(clock <= 8f))
			{
				clock = 0f;
				// The colour is drawn once, so all three shots share it: 1 is red, 2 is blue, any
				// other value is green.
				int shotColor = random.GetRandomNumber();
				int volley = 0;
				while (volley < 3)
				{
					if (shotColor == 1)
					{
						Instantiate(boss5ShotRed, midLaunchers[1].position, midLaunchers[1].rotation);
					}
					else
					{
						if (shotColor == 2)
						{
							Instantiate(boss5ShotBlue, midLaunchers[1].position, midLaunchers[1].rotation);
						}
						else
						{
							Instantiate(boss5ShotGreen, midLaunchers[1].position, midLaunchers[1].rotation);
						}
					}
					// Three shots 1.5 s apart take 3 s of the 8 s gap.
					yield return new WaitForSeconds(1.5f);
					volley++;
				}
				attackType = random.GetRandomNumber();
			}
		}
		else if (currentAttack == 3)
		{
			if (!(clock <= 8f))
			{
				clock = 0f;
				shot = (GameObject)Instantiate(enemyGuidedM, sideLaunchers[1].position, sideLaunchers[1].rotation);
				((TimeBomb)shot.GetComponent(typeof(TimeBomb))).tempo = 1.6f;
				shot = (GameObject)Instantiate(enemyGuidedM, sideLaunchers[2].position, sideLaunchers[2].rotation);
				((TimeBomb)shot.GetComponent(typeof(TimeBomb))).tempo = 1.6f;
				// The inner missiles leave first and the outer pair 2 s later, all with tempo 1.6.
				yield return new WaitForSeconds(2f);
				shot = (GameObject)Instantiate(enemyGuidedM, sideLaunchers[0].position, sideLaunchers[0].rotation);
				((TimeBomb)shot.GetComponent(typeof(TimeBomb))).tempo = 1.6f;
				shot = (GameObject)Instantiate(enemyGuidedM, sideLaunchers[3].position, sideLaunchers[3].rotation);
				((TimeBomb)shot.GetComponent(typeof(TimeBomb))).tempo = 1.6f;
				attackType = random.GetRandomNumber();
			}
		}
		else
		{
			attackType = random.GetRandomNumber();
		}
	}

	public virtual System.Collections.IEnumerator ActiveHealthBar()
	{
		yield return null;
		enemyHealth.SetMaxHealth(enemyData.GetResetHitPoints());
		enemyHealth.SetIsEnabled(true);
	}

	public virtual void Main()
	{
	}
}
