/*
 * Drives the player ship's firing each frame, from either the Fire1 button or a touch flag set
 * through SetIsShooting. Every Attack call first rebuilds the gun loadout with ConfigWeaponSystem,
 * using the colour and colour levels held by the shared DadosSys object. It then either fires a
 * charged shot from the first gun when ChargeEnergy is full, or fires each ready gun's normal
 * ammo, and it always empties the charge afterwards. Update clears laserOn at the start of each
 * frame, and only a Blue attack sets it again, so the laser cannons stay on only while Blue is
 * being fired.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerWeaponSystem : MonoBehaviour
{
	private DadosSys mySys;

	public EnumWeaponType weaponType;

	/// <summary>
	/// Slot 0 takes both ammo types, and slots 1 to 4 are switched on or off by tier.
	/// ConfigWeaponSystem and Attack index up to 4, so the array needs at least five entries.
	/// </summary>
	public ShootShip[] myWeapons;

	private int greenLevel;

	private int blueLevel;

	private int redLevel;

	/// <summary>
	/// True only for the current frame, and only after a Blue attack in it. LaserOff runs at the
	/// end of Update whenever this is still false.
	/// </summary>
	private bool laserOn;

	/// <summary>
	/// These references are looked up by object name or tag in Start, so Update and Attack assume
	/// those scene objects exist.
	/// </summary>
	private ChargeEnergy myCharge;

	private MoveShip myMove;

	private ShipSounds mySounds;

	private PlayerWeaponLaser myLaser;

	/// <summary>
	/// The mobile path fires from this flag, which only SetIsShooting changes, instead of from the
	/// Fire1 button.
	/// </summary>
	private bool isShooting;

	public virtual void Start()
	{
		myCharge = (ChargeEnergy)GameObject.Find("FaseDados").GetComponent(typeof(ChargeEnergy));
		myMove = (MoveShip)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(MoveShip));
		mySounds = (ShipSounds)GameObject.Find("FaseDados").GetComponent(typeof(ShipSounds));
		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		laserOn = false;
	}

	public virtual void Update()
	{
		// Reset before input is read so a Blue Attack in this frame can set it true again. Without
		// the reset, the lasers would never be switched off.
		laserOn = false;
		if (mySys.IsMobileVersion())
		{
			if (isShooting && myMove.GetCanMove())
			{
				Attack();
			}
		}
		else
		{
			if (Input.GetButton("Fire1") && myMove.GetCanMove())
			{
				Attack();
			}
			// Weapon switching is only read on the desktop path; the mobile path calls neither
			// ChangeWeapon nor any other switch here.
			if (Input.GetButtonDown("Weapon") && myMove.GetCanMove())
			{
				ChangeWeapon();
			}
		}
		if (!laserOn)
		{
			LaserOff();
		}
	}

	public virtual void SetWeaponType(EnumWeaponType wt)
	{
		weaponType = wt;
	}

	/// <summary>
	/// Rebuilds the loadout from DadosSys on every call, so a colour changed by ChangeWeapon takes
	/// effect at the next Attack. Any colour outside Green, Blue and Red returns before any gun is
	/// touched.
	/// </summary>
	public virtual void ConfigWeaponSystem()
	{
		greenLevel = mySys.GetGreenLevel();
		blueLevel = mySys.GetBlueLevel();
		redLevel = mySys.GetRedLevel();
		SetWeaponType(mySys.GetWeaponType());
		int level = 0;
		string colour = null;
		if (weaponType == EnumWeaponType.Green)
		{
			level = greenLevel;
			colour = "Green";
		}
		else if (weaponType == EnumWeaponType.Blue)
		{
			level = blueLevel;
			colour = "Blue";
		}
		else if (weaponType == EnumWeaponType.Red)
		{
			level = redLevel;
			colour = "Red";
		}
		else
		{
			return;
		}
		// Each 100 level points is one tier; for example, level 250 gives 2.5, which floors to
		// tier 2. Tiers other than 1 to 4, such as level 0 to 99, leave the guns as they were.
		int tier = Mathf.FloorToInt(level * 0.01f);
		// Tier 1 keeps only gun 0 and turns off guns 1 to 4.
		if (tier == 1)
		{
			if (colour != null)
			{
				if (!(colour == "Red"))
				{
					if (!(colour == "Blue"))
					{
						if (!(colour == "Green"))
						{
							return;
						}
						myWeapons[0].SetAmmoType1("WeaponGreenShot");
						myWeapons[0].SetAmmoType2("WeaponGreenBigShot");
						myWeapons[1].enabled = false;
						myWeapons[2].enabled = false;
						myWeapons[3].enabled = false;
						myWeapons[4].enabled = false;
					}
					else
					{
						myWeapons[0].SetAmmoType1("WeaponBlueShot");
						myWeapons[0].SetAmmoType2("WeaponBlueBigShot");
						myWeapons[1].enabled = false;
						myWeapons[2].enabled = false;
						myWeapons[3].enabled = false;
						myWeapons[4].enabled = false;
					}
				}
				else
				{
					myWeapons[0].SetAmmoType1("WeaponRedShot");
					myWeapons[0].SetAmmoType2("WeaponRedBigShot");
					myWeapons[1].enabled = false;
					myWeapons[2].enabled = false;
					myWeapons[3].enabled = false;
					myWeapons[4].enabled = false;
				}
			}
			return;
		}
		// Tier 2 turns on guns 1 and 2: Red fires missiles, Green fires small shots, and Blue's
		// extra guns carry "none", so they fire no projectile.
		if (tier == 2)
		{
			if (colour != null)
			{
				if (colour == "Red")
				{
					myWeapons[0].SetAmmoType1("WeaponRedShot");
					myWeapons[0].SetAmmoType2("WeaponRedBigShot");
					myWeapons[1].enabled = true;
					myWeapons[1].SetAmmoType1("WeaponRedMissile");
					myWeapons[1].SetAmmoType2("none");
					myWeapons[2].enabled = true;
					myWeapons[2].SetAmmoType1("WeaponRedMissile");
					myWeapons[2].SetAmmoType2("none");
					myWeapons[3].enabled = false;
					myWeapons[4].enabled = false;
					return;
				}
				if (colour == "Blue")
				{
					myWeapons[0].SetAmmoType1("WeaponBlueShot");
					myWeapons[0].SetAmmoType2("WeaponBlueBigShot");
					myWeapons[1].enabled = true;
					myWeapons[1].SetAmmoType1("none");
					myWeapons[1].SetAmmoType2("none");
					myWeapons[2].enabled = true;
					myWeapons[2].SetAmmoType1("none");
					myWeapons[2].SetAmmoType2("none");
					myWeapons[3].enabled = false;
					myWeapons[4].enabled = false;
					return;
				}
				if (colour == "Green")
				{
					myWeapons[0].SetAmmoType1("WeaponGreenShot");
					myWeapons[0].SetAmmoType2("WeaponGreenBigShot");
					myWeapons[1].enabled = true;
					myWeapons[1].SetAmmoType1("WeaponGreenShot");
					myWeapons[1].SetAmmoType2("none");
					myWeapons[2].enabled = true;
					myWeapons[2].SetAmmoType1("WeaponGreenShot");
					myWeapons[2].SetAmmoType2("none");
					myWeapons[3].enabled = false;
					myWeapons[4].enabled = false;
					return;
				}
			}
			return;
		}
		// Tier 3 uses the same side guns as tier 2 but upgrades gun 0's normal shot to the Mid
		// variant.
		if (tier == 3)
		{
			if (colour != null)
			{
				if (colour == "Red")
				{
					myWeapons[0].SetAmmoType1("WeaponRedMidShot");
					myWeapons[0].SetAmmoType2("WeaponRedBigShot");
					myWeapons[1].enabled = true;
					myWeapons[1].SetAmmoType1("WeaponRedMissile");
					myWeapons[1].SetAmmoType2("none");
					myWeapons[2].enabled = true;
					myWeapons[2].SetAmmoType1("WeaponRedMissile");
					myWeapons[2].SetAmmoType2("none");
					myWeapons[3].enabled = false;
					myWeapons[4].enabled = false;
					return;
				}
				if (colour == "Blue")
				{
					myWeapons[0].SetAmmoType1("WeaponBlueMidShot");
					myWeapons[0].SetAmmoType2("WeaponBlueBigShot");
					myWeapons[1].enabled = true;
					myWeapons[1].SetAmmoType1("none");
					myWeapons[1].SetAmmoType2("none");
					myWeapons[2].enabled = true;
					myWeapons[2].SetAmmoType1("none");
					myWeapons[2].SetAmmoType2("none");
					myWeapons[3].enabled = false;
					myWeapons[4].enabled = false;
					return;
				}
				if (colour == "Green")
				{
					myWeapons[0].SetAmmoType1("WeaponGreenMidShot");
					myWeapons[0].SetAmmoType2("WeaponGreenBigShot");
					myWeapons[1].enabled = true;
					myWeapons[1].SetAmmoType1("WeaponGreenShot");
					myWeapons[1].SetAmmoType2("none");
					myWeapons[2].enabled = true;
					myWeapons[2].SetAmmoType1("WeaponGreenShot");
					myWeapons[2].SetAmmoType2("none");
					myWeapons[3].enabled = false;
					myWeapons[4].enabled = false;
					return;
				}
			}
			return;
		}
		// Tier 4 also turns on guns 3 and 4 with the same ammo as guns 1 and 2.
		if (tier == 4)
		{
			if (colour != null)
			{
				if (colour == "Red")
				{
					myWeapons[0].SetAmmoType1("WeaponRedMidShot");
					myWeapons[0].SetAmmoType2("WeaponRedBigShot");
					myWeapons[1].enabled = true;
					myWeapons[1].SetAmmoType1("WeaponRedMissile");
					myWeapons[1].SetAmmoType2("none");
					myWeapons[2].enabled = true;
					myWeapons[2].SetAmmoType1("WeaponRedMissile");
					myWeapons[2].SetAmmoType2("none");
					myWeapons[3].enabled = true;
					myWeapons[3].SetAmmoType1("WeaponRedMissile");
					myWeapons[3].SetAmmoType2("none");
					myWeapons[4].enabled = true;
					myWeapons[4].SetAmmoType1("WeaponRedMissile");
					myWeapons[4].SetAmmoType2("none");
					return;
				}
				if (colour == "Blue")
				{
					myWeapons[0].SetAmmoType1("WeaponBlueMidShot");
					myWeapons[0].SetAmmoType2("WeaponBlueBigShot");
					myWeapons[1].enabled = true;
					myWeapons[1].SetAmmoType1("none");
					myWeapons[1].SetAmmoType2("none");
					myWeapons[2].enabled = true;
					myWeapons[2].SetAmmoType1("none");
					myWeapons[2].SetAmmoType2("none");
					myWeapons[3].enabled = true;
					myWeapons[3].SetAmmoType1("none");
					myWeapons[3].SetAmmoType2("none");
					myWeapons[4].enabled = true;
					myWeapons[4].SetAmmoType1("none");
					myWeapons[4].SetAmmoType2("none");
					return;
				}
				if (colour == "Green")
				{
					myWeapons[0].SetAmmoType1("WeaponGreenMidShot");
					myWeapons[0].SetAmmoType2("WeaponGreenBigShot");
					myWeapons[1].enabled = true;
					myWeapons[1].SetAmmoType1("WeaponGreenShot");
					myWeapons[1].SetAmmoType2("none");
					myWeapons[2].enabled = true;
					myWeapons[2].SetAmmoType1("WeaponGreenShot");
					myWeapons[2].SetAmmoType2("none");
					myWeapons[3].enabled = true;
					myWeapons[3].SetAmmoType1("WeaponGreenShot");
					myWeapons[3].SetAmmoType2("none");
					myWeapons[4].enabled = true;
					myWeapons[4].SetAmmoType1("WeaponGreenShot");
					myWeapons[4].SetAmmoType2("none");
					return;
				}
			}
			return;
		}
	}

	public virtual void Attack()
	{
		GameObject projectile = null;
		ConfigWeaponSystem();
		// When the charge is full, only gun 0's second ammo type is fired, and only if that gun's
		// timer is at 0. Every gun is then recharged, so no normal shots follow right away.
		if (myCharge.GetEnergy() == myCharge.GetMaxEnergy())
		{
			if (myWeapons[0].GetAttackTimer() == 0 && myWeapons[0].ammoType2 != "none")
			{
				// The prefab path is "_Projectiles/" plus the ammo name. The spawned object is
				// renamed to drop the "(Clone)" suffix that Instantiate adds.
				projectile = UnityEngine.Object.Instantiate(Resources.Load("_Projectiles/" + myWeapons[0].ammoType2), myWeapons[0].gameObject.transform.position, myWeapons[0].gameObject.transform.rotation) as GameObject;
				projectile.name = myWeapons[0].ammoType2;
				if (!laserOn)
				{
					mySounds.PlayMe(1, 0.5f);
				}
				foreach (ShootShip shootShip in myWeapons)
				{
					shootShip.Recharge();
				}
			}
		}
		else if (myCharge.GetEnergy() != myCharge.GetMaxEnergy())
		{
			// Otherwise each enabled gun whose timer is at 0 fires its first ammo type. Guns whose
			// ammo is "none" spawn nothing, but they still reach the colour-specific setup below.
			foreach (ShootShip gun in myWeapons)
			{
				if (gun.GetAttackTimer() == 0 && gun.enabled)
				{
					if (gun.ammoType1 != "none")
					{
						projectile = UnityEngine.Object.Instantiate(Resources.Load("_Projectiles/" + gun.ammoType1), gun.gameObject.transform.position, gun.gameObject.transform.rotation) as GameObject;
						projectile.name = gun.ammoType1;
						gun.Recharge();
					}
					// This block runs for every ready, enabled gun, even when its ammoType1 is
					// "none" and nothing was spawned. In that case projectile still holds an
					// earlier projectile or null.
					if (weaponType == EnumWeaponType.Red)
					{
						PlayerMissileControl playerMissileControl = (PlayerMissileControl)projectile.GetComponent(typeof(PlayerMissileControl));
						// Guns are matched to slots by GameObject name. Slots 2 and 4 steer
						// missiles with negative X speeds of -2 and -3, and slots 1 and 3 with
						// positive speeds of 2 and 3.
						if (gun.gameObject.name == myWeapons[2].gameObject.name)
						{
							playerMissileControl.SetXspeed(-2f);
						}
						if (gun.gameObject.name == myWeapons[4].gameObject.name)
						{
							playerMissileControl.SetXspeed(-3f);
						}
						if (gun.gameObject.name == myWeapons[1].gameObject.name)
						{
							playerMissileControl.SetXspeed(2f);
						}
						if (gun.gameObject.name == myWeapons[3].gameObject.name)
						{
							playerMissileControl.SetXspeed(3f);
						}
						// Side guns get a 0.75 cooldown. Gun 0 gets 0.5 from red level 300, which
						// is tier 3, and 0.3 below it.
						if (gun.gameObject.name != myWeapons[0].gameObject.name)
						{
							gun.coolDown = 0.75f;
						}
						else if (mySys.GetRedLevel() >= 300)
						{
							gun.coolDown = 0.5f;
						}
						else
						{
							gun.coolDown = 0.3f;
						}
					}
					else if (weaponType == EnumWeaponType.Blue)
					{
						// Any gun with a "LaserCanon" child turns its laser on with a 0.25
						// cooldown. Gun 0 also gets a 0.25 cooldown of its own.
						if (gun.gameObject.transform.Find("LaserCanon"))
						{
							myLaser = (PlayerWeaponLaser)gun.gameObject.transform.Find("LaserCanon").GetComponent(typeof(PlayerWeaponLaser));
							myLaser.SetActived(true);
							myLaser.SetCoolDown(0.25f);
						}
						if (gun.gameObject.name == myWeapons[0].gameObject.name)
						{
							gun.coolDown = 0.25f;
						}
						laserOn = true;
					}
					else
					{
						gun.coolDown = 0.15f;
					}
					// The shot sound plays only for the gun named "GunMain", so a volley plays it
					// once rather than once per gun.
					if (gun.gameObject.name == "GunMain")
					{
						mySounds.PlayMe(0, 0.3f);
					}
				}
			}
		}
		// projectile holds only the last object spawned in this call. Setting the quaternion's z
		// component to zero changes only that one rotation.
		if (projectile)
		{
			Quaternion rotation = projectile.transform.rotation;
			rotation.z = 0f;
			projectile.transform.rotation = rotation;
		}
		// The charge is emptied on every Attack call, even when no gun was ready. Energy therefore
		// has to build back up to its maximum before the next charged shot.
		myCharge.SetEnergy(0f);
	}

	public virtual void ChangeWeapon()
	{
		// Cycles Blue to Red, Red to Green, and any other value to Blue. The choice is stored in
		// DadosSys rather than here, so ConfigWeaponSystem picks it up at the next attack.
		EnumWeaponType currentType = mySys.GetWeaponType();
		if (currentType == EnumWeaponType.Blue)
		{
			mySys.SetWeaponType(EnumWeaponType.Red);
		}
		else if (currentType == EnumWeaponType.Red)
		{
			mySys.SetWeaponType(EnumWeaponType.Green);
		}
		else
		{
			mySys.SetWeaponType(EnumWeaponType.Blue);
		}
		mySounds.PlayMe(3, 0.8f);
	}

	/// <summary>
	/// Disables the PlayerWeaponLaser under every gun with a "LaserCanon" child, but only while
	/// laserOn is false. Calling it after a Blue attack in the same frame does nothing.
	/// </summary>
	public virtual void LaserOff()
	{
		foreach (ShootShip shootShip in myWeapons)
		{
			if (shootShip.gameObject.transform.Find("LaserCanon") && !laserOn)
			{
				myLaser = (PlayerWeaponLaser)shootShip.gameObject.transform.Find("LaserCanon").GetComponent(typeof(PlayerWeaponLaser));
				myLaser.SetActived(false);
			}
		}
	}

	public virtual bool IsShooting()
	{
		return isShooting;
	}

	public virtual void SetIsShooting(bool b)
	{
		isShooting = b;
	}
}
