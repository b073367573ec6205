/*
 * Runs a laser-disc boss that descends to z 55 and then cycles laser, star-volley and gun attacks
 * chosen by a random roll, each setting its own rotateZ value. Update copies hit points onto the
 * shared health bar, pushes targetRotation into RotateInTime, advances a shared clock and starts
 * an Attack coroutine every frame. Start also builds one powerRing effect under _Pool for the
 * laser attack.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AIBossLaserDisc : MonoBehaviour
{
	private float clock;

	private float myPosZ;

	private EnemyMove myMove;

	private EnemyData enemyData;

	private RotateInTime myRotation;

	private GUIenemyHealth enemyHealth;

	private RandomNumber random;

	private int attackType;

	/// <summary>
	/// This value is copied into RotateInTime.rotateZ each frame: 50 at start, then 30, 60 or 90 as
	/// each attack begins.
	/// </summary>
	private float targetRotation;

	private GameObject laserFX;

	public Transform starLauncher;

	public GameObject starAmmo;

	public EnemyShoot[] guns;

	public PlayerWeaponLaser[] lasers;

	public virtual void Start()
	{
		this.myMove = (EnemyMove)this.GetComponentInChildren(typeof(EnemyMove));
		this.enemyData = (EnemyData)this.GetComponent(typeof(EnemyData));
		this.enemyHealth = (GUIenemyHealth)GameObject.Find("/FaseDados").GetComponent(typeof(GUIenemyHealth));
		this.random = (RandomNumber)this.GetComponent(typeof(RandomNumber));
		this.myRotation = (RotateInTime)this.GetComponent(typeof(RotateInTime));
		// The effect is made once here and parked inactive; the laser attack reactivates and moves
		// it rather than creating a new one.
		this.laserFX = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("_Explosions/powerRing"), this.starLauncher.position, Quaternion.identity);
		this.laserFX.transform.parent = GameObject.Find("_Pool").transform;
		this.laserFX.SetActiveRecursively(false);
		StartCoroutine(ActiveHealthBar());
		this.clock = 0f;
		this.attackType = 3;
		this.targetRotation = 50f;
		this.LaserOff();
		this.GunOff();
	}

	public virtual void Update()
	{
		this.enemyHealth.SetCurHealth(this.enemyData.GetHitPoints());
		if (!(this.transform.position.z <= 55))
		{
			this.myMove.SetZspeed(-10);
		}
		else
		{
			this.myMove.SetZspeed(0);
		}
		// Because Attack starts after this line, a change it makes to targetRotation takes effect
		// on the next Update.
		this.myRotation.rotateZ = this.targetRotation;
		StartCoroutine(Attack());
		this.clock += Time.deltaTime;
	}

	public virtual IEnumerator Attack()
	{
		int type = this.attackType;
		if (type == 1)
		{
			if (!(this.clock <= 8f))
			{
				this.clock = 0f;
				this.targetRotation = 30f;
				// The ring appears at the launcher with its model stretched to 8 by 8 one second
				// before the lasers switch on. A laser attack runs 1 + 6 + 1 seconds, so it
				// rerolls 8 seconds after it began.
				this.laserFX.SetActiveRecursively(true);
				this.laserFX.transform.position = this.starLauncher.position;
				this.laserFX.transform.Find("Modelo").transform.localScale = new Vector3(8f, 8f, 1f);
				yield return new WaitForSeconds(1f);
				this.LaserOn();
				yield return new WaitForSeconds(6f);
				this.LaserOff();
				yield return new WaitForSeconds(1f);
				this.attackType = this.random.GetRandomNumber();
			}
		}
		else if (type == 2)
		{
			if (!(this.clock <= 8f))
			{
				this.clock = 0f;
				this.targetRotation = 60f;
				yield return new WaitForSeconds(1f);
				// Nine stars 0.75 seconds apart: 1 + 6.75 + 1 seconds, so about 8.75 seconds in
				// all, past the 8 second cycle; the next attack is picked before the last pause.
				int i = 0;
				while (i < 9)
				{
					UnityEngine.Object.Instantiate(this.starAmmo, this.starLauncher.position, this.starLauncher.rotation);
					yield return new WaitForSeconds(0.75f);
					i++;
				}
				this.attackType = this.random.GetRandomNumber();
				yield return new WaitForSeconds(1f);
			}
		}
		else if (type == 3)
		{
			if (!(this.clock <= 8f))
			{
				this.clock = 0f;
				this.targetRotation = 90f;
				this.GunOn();
				yield return new WaitForSeconds(7f);
				this.GunOff();
				this.attackType = this.random.GetRandomNumber();
			}
		}
		else
		{
			// Any type other than 1 to 3 turns the lasers and guns off and rerolls right away,
			// without waiting on the clock.
			this.LaserOff();
			this.GunOff();
			this.attackType = this.random.GetRandomNumber();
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
