/*
 * Runs a boss with the same health bar feed, stop below z = 70 and sideways sweep as the laser
 * boss, but it cycles attacks by a stored type rather than by hit points. The type starts at 3,
 * and each finished attack, or any value outside 1 to 3, draws the next type from RandomNumber.
 * Update starts an Attack coroutine every frame; only one fires per gap because it zeroes clock
 * first, and it changes the type only after its last yield.
 */
using System;
using UnityEngine;

[Serializable]
public class AIBossShadowCruiser : MonoBehaviour
{
	private float clock;

	private float myPosZ;

	private EnemyMove myMove;

	private EnemyData enemyData;

	private GUIenemyHealth enemyHealth;

	private SmoothLookAt myLookAt;

	private RandomNumber random;

	private int attackType;

	public GameObject enemyShot;

	public GameObject enemyMultiShot;

	public EnemyShoot myStarShoot;

	public Transform[] cannons;

	public Transform[] multiShots;

	public virtual void Start()
	{
		myMove = (EnemyMove)GetComponentInChildren(typeof(EnemyMove));
		enemyData = (EnemyData)GetComponent(typeof(EnemyData));
		enemyHealth = (GUIenemyHealth)GameObject.Find("/FaseDados").GetComponent(typeof(GUIenemyHealth));
		myLookAt = (SmoothLookAt)GetComponentInChildren(typeof(SmoothLookAt));
		random = (RandomNumber)GetComponent(typeof(RandomNumber));
		myStarShoot.enabled = false;
		StartCoroutine(ActiveHealthBar());
		clock = 0f;
		attackType = 3;
	}

	public virtual void Update()
	{
		enemyHealth.SetCurHealth(enemyData.GetHitPoints());
		if (!(transform.position.z >= 70f) && !(myMove.GetZspeed() == 0))
		{
			myMove.SetZspeed(0f);
		}
		if (!(transform.position.x >= -15f) && !(myMove.GetXspeed() == 2f))
		{
			myMove.SetXspeed(2f);
		}
		else
		{
			if (!(transform.position.x <= 15f) && !(myMove.GetXspeed() == -2f))
			{
				myMove.SetXspeed(-2f);
			}
		}
		StartCoroutine(Attack());
		clock += Time.deltaTime;
	}

	public virtual System.Collections.IEnumerator Attack()
	{
		int currentAttack = attackType;
		if (currentAttack == 1)
		{
			if (!(clock <= 4f))
			{
				clock = 0f;
				int volley = 0;
				while (volley < 5)
				{
					for (int index = 0; index < cannons.Length; index++)
					{
						Transform cannon = cannons[index];
						Instantiate(enemyShot, cannon.position, cannon.rotation);
					}
					yield return new WaitForSeconds(0.5f);
					volley++;
				}
				attackType = random.GetRandomNumber();
			}
		}
		else if (currentAttack == 2)
		{
			if (!(clock <= 5f))
			{
				clock = 0f;
				// Passing the shooter's current state makes the call do nothing when aimed fire is
				// already on.
				MyTarget(myStarShoot.enabled);
				yield return new WaitForSeconds(2.5f);
				// Aimed fire lasts 2.5 s, inside the 5 s gap.
				if (myStarShoot.enabled)
				{
					myStarShoot.enabled = false;
				}
				attackType = random.GetRandomNumber();
			}
		}
		else if (currentAttack == 3)
		{
			if (!(clock <= 4f))
			{
				clock = 0f;
				int volley = 0;
				while (volley < 5)
				{
					for (int index = 0; index < multiShots.Length; index++)
					{
						Transform launcher = multiShots[index];
						Instantiate(enemyMultiShot, launcher.position, launcher.rotation);
					}
					// Five volleys 0.2 s apart finish in 1 s.
					yield return new WaitForSeconds(0.2f);
					volley++;
				}
				attackType = random.GetRandomNumber();
			}
		}
		else
		{
			// An out-of-range type fires nothing and is redrawn, while the clock keeps running, so
			// the next valid type fires as soon as its gap has passed.
			attackType = random.GetRandomNumber();
		}
	}

	public virtual System.Collections.IEnumerator ActiveHealthBar()
	{
		yield return null;
		enemyHealth.SetMaxHealth(enemyData.GetResetHitPoints());
		enemyHealth.SetIsEnabled(true);
	}

	public virtual void MyTarget(bool aimedFireOn)
	{
		// Acts only while aimed fire is off: it turns the look-at toward the Player-tagged object
		// and enables the shooter, or keeps the shooter off when no such object exists.
		if (!aimedFireOn)
		{
			if (GameObject.FindGameObjectWithTag("Player"))
			{
				myLookAt.target = GameObject.FindGameObjectWithTag("Player").transform;
				myStarShoot.enabled = true;
			}
			else
			{
				myStarShoot.enabled = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
