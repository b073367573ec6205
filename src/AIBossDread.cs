/*
 * Runs a boss that feeds its hit points to the scene's health bar each frame, stops its forward
 * motion once z falls below 70, sweeps sideways between x = -15 and 15 at speed 2, and picks its
 * attack from the hit points left. Update starts an Attack coroutine every frame. Each one exits
 * at once unless the shared clock has passed the gap, and the one that fires zeroes clock before
 * its first yield, so later starts in that window do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class AIBossDread : MonoBehaviour
{
	private float clock;

	private float myPosZ;

	private EnemyMove myMove;

	private EnemyData enemyData;

	private PlayerWeaponLaser laserL;

	private PlayerWeaponLaser laserR;

	private GUIenemyHealth enemyHealth;

	public GameObject enemyShot;

	public GameObject enemyMissile;

	public GameObject laserCannonR;

	public GameObject laserCannonL;

	public Transform[] cannons;

	public Transform[] missiles;

	public virtual void Start()
	{
		myMove = (EnemyMove)GetComponentInChildren(typeof(EnemyMove));
		enemyData = (EnemyData)GetComponent(typeof(EnemyData));
		enemyHealth = (GUIenemyHealth)GameObject.Find("/FaseDados").GetComponent(typeof(GUIenemyHealth));
		StartCoroutine(ActiveHealthBar());
		clock = 0f;
		laserL = (PlayerWeaponLaser)laserCannonL.GetComponent(typeof(PlayerWeaponLaser));
		laserR = (PlayerWeaponLaser)laserCannonR.GetComponent(typeof(PlayerWeaponLaser));
		laserR.actived = false;
		laserL.actived = false;
	}

	public virtual void Update()
	{
		enemyHealth.SetCurHealth(enemyData.GetHitPoints());
		// The speed checks make each stop or reversal a single set call rather than one per frame.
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
		clock += Time.deltaTime;
		// Example: 1200 hit points fire cannon volleys, 800 fire the lasers, and exactly 500
		// already falls to missiles.
		if (enemyData.GetHitPoints() > 1000)
		{
			StartCoroutine(Attack(1));
		}
		else
		{
			if (enemyData.GetHitPoints() > 500)
			{
				StartCoroutine(Attack(2));
			}
			else
			{
				StartCoroutine(Attack(3));
			}
		}
	}

	public virtual System.Collections.IEnumerator Attack(int attackType)
	{
		if (attackType == 1)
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
					// Five volleys 0.5 s apart span 2.5 s, inside the 4 s gap.
					yield return new WaitForSeconds(0.5f);
					volley++;
				}
			}
		}
		else if (attackType == 2)
		{
			if (!(clock <= 4f))
			{
				clock = 0f;
				laserR.actived = true;
				laserL.actived = true;
				yield return new WaitForSeconds(2f);
				laserR.actived = false;
				laserL.actived = false;
			}
		}
		else if (attackType == 3)
		{
			if (!(clock <= 8f))
			{
				clock = 0f;
				int volley = 0;
				while (volley < 2)
				{
					for (int index = 0; index < missiles.Length; index++)
					{
						Transform launcher = missiles[index];
						Instantiate(enemyMissile, launcher.position, launcher.rotation);
					}
					yield return new WaitForSeconds(0.75f);
					volley++;
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator ActiveHealthBar()
	{
		yield return null;
		// Runs one frame after Start, so the maximum is read after that frame's Start calls have
		// run.
		enemyHealth.SetMaxHealth(enemyData.GetResetHitPoints());
		enemyHealth.SetIsEnabled(true);
	}

	public virtual void Main()
	{
	}
}
