/*
 * Tracks a weapon cooldown. Start calls Recharge, which sets attackTimer to coolDown, and Update
 * counts it down each frame. SetAttackTimer clamps it so it settles at 0 rather than going
 * negative.
 */
using UnityEngine;

[System.Serializable]
public class ShootShip : MonoBehaviour
{
	public string ammoType1;
	public string ammoType2;
	public float coolDown;
	
	float attackTimer;
	
	public void Start()
	{
		Recharge();
	}
	
	public void Update()
	{
		if(attackTimer > 0)
			SetAttackTimer(attackTimer - Time.deltaTime);
	}
	
	public void Recharge()
	{
		SetAttackTimer(coolDown);
	}
	
	public void SetAmmoType1 (string ammo)
	{
		ammoType1 = ammo;
	}

	public void SetAmmoType2 (string ammo)
	{
		ammoType2 = ammo;
	}

	public float GetCoolDown()
	{
		return coolDown;
	}

	public float GetAttackTimer()
	{
		return attackTimer;
	}
	
	public void SetAttackTimer(float f)
	{
		if(f < 0)
			f = 0;
		
		attackTimer = f;
	}
}
