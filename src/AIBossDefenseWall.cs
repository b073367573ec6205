/*
 * Runs a defense-wall boss that advances to z 80 and then cycles laser, missile and gun attacks
 * chosen by a random roll. Update copies hit points onto the shared health bar, advances a shared
 * clock and starts an Attack coroutine every frame. Start turns every weapon off and sets type 3,
 * so the guns fire first, once 8 seconds have passed.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AIBossDefenseWall : MonoBehaviour
{
	private float clock;

	private float myPosZ;

	private EnemyMove myMove;

	private EnemyData enemyData;

	private GUIenemyHealth enemyHealth;

	private RandomNumber random;

	private int attackType;

	public EnemyShoot[] missiles;

	public EnemyShoot[] guns;

	public PlayerWeaponLaser[] lasers;

	public virtual void Start()
	{
		this.myMove = (EnemyMove)this.GetComponentInChildren(typeof(EnemyMove));
		this.enemyData = (EnemyData)this.GetComponent(typeof(EnemyData));
		this.enemyHealth = (GUIenemyHealth)GameObject.Find("/FaseDados").GetComponent(typeof(GUIenemyHealth));
		this.random = (RandomNumber)this.GetComponent(typeof(RandomNumber));
		StartCoroutine(ActiveHealthBar());
		this.clock = 0f;
		this.attackType = 3;
		this.LaserOff();
		this.GunOff();
		this.MissileOff();
	}

	public virtual void Update()
	{
		this.enemyHealth.SetCurHealth(this.enemyData.GetHitPoints());
		if (!(this.transform.position.z <= 80))
		{
			this.myMove.SetZspeed(-6);
		}
		else
		{
			// Once at or past z 80, the wall is stopped and snapped to exactly 80, so any
			// overshoot in the last frame is undone.
			this.myMove.SetZspeed(0);
			Vector3 position = this.transform.position;
			position.z = 80;
			this.transform.position = position;
		}
		StartCoroutine(Attack());
		this.clock += Time.deltaTime;
	}

	/// <summary>
	/// Only the run that finds the clock past 8 seconds attacks, and it zeroes the clock at once,
	/// so runs started in later frames do nothing until another 8 seconds pass. A laser attack
	/// rerolls at 7 seconds and the next attack can begin at 8. Any type other than 1 to 3 turns
	/// the laser and guns off and rerolls without waiting.
	/// </summary>
	public virtual IEnumerator Attack()
	{
		int type = this.attackType;
		if (type == 1)
		{
			if (!(this.clock <= 8f))
			{
				this.clock = 0f;
				this.LaserOn();
				yield return new WaitForSeconds(6f);
				this.LaserOff();
				yield return new WaitForSeconds(1f);
				this.attackType = this.random.GetRandomNumber();
			}
		}
		else
		{
			if (type == 2)
			{
				if (!(this.clock <= 8f))
				{
					this.clock = 0f;
					this.MissileOn();
					yield return new WaitForSeconds(7f);
					this.MissileOff();
					this.attackType = this.random.GetRandomNumber();
				}
			}
			else if (type != 3)
			{
				this.LaserOff();
				this.GunOff();
				this.attackType = this.random.GetRandomNumber();
				yield break;
			}
			if (!(this.clock <= 8f))
			{
				this.clock = 0f;
				this.GunOn();
				yield return new WaitForSeconds(7f);
				this.GunOff();
				this.attackType = this.random.GetRandomNumber();
			}
		}
	}

	public virtual void MissileOn()
	{
		foreach (EnemyShoot missile in this.missiles)
		{
			missile.enabled = true;
		}
	}

	public virtual void MissileOff()
	{
		foreach (EnemyShoot missile in this.missiles)
		{
			missile.enabled = false;
		}
	}

	public virtual void GunOn()
	{
		foreach (EnemyShoot gun in this.guns)
		{
			gun.enabled = true;
		}
	}

	public virtual void GunOff()
	{
		foreach (EnemyShoot gun in this.guns)
		{
			gun.enabled = false;
		}
	}

	public virtual void LaserOff()
	{
		foreach (PlayerWeaponLaser laser in this.lasers)
		{
			laser.actived = false;
		}
	}

	public virtual void LaserOn()
	{
		foreach (PlayerWeaponLaser laser in this.lasers)
		{
			laser.actived = true;
		}
	}

	public virtual IEnumerator ActiveHealthBar()
	{
		yield return null;
		this.enemyHealth.SetMaxHealth(this.enemyData.GetResetHitPoints());
		this.enemyHealth.SetIsEnabled(true);
	}
}
