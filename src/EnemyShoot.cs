/*
 * Fires the ammo prefab from this transform every fireRate seconds while inside x -30..30, z
 * 10..80, up to ammoCapacity shots unless ammo is infinite. OnEnable resets the count, so a reused
 * enemy starts with full ammo.
 */
using UnityEngine;

[System.Serializable]
public class EnemyShoot : MonoBehaviour {
	
	public float fireRate;
	public GameObject ammo;
	public bool infiniteAmmo;
	public int ammoCapacity;

	private int shots;
	private float clock;
	
	public EnemyShoot () {
		infiniteAmmo = true;
	}
	
	public virtual void OnEnable () {
		shots = 0;
		clock = 0;
	}

	public virtual void Update () {
		clock += Time.deltaTime;
		// The clock keeps running while the enemy is outside the area, so a shot fires on its
		// first frame back inside.
		if (clock >= fireRate && CheckArea()) {
		   if (infiniteAmmo || shots < ammoCapacity) {
			   clock = 0;
			   shots += 1;
			   Instantiate(ammo, transform.position, transform.rotation);
		   	}
		}
	}
	
	public virtual void SetAmmoCapacity (int qtd) {
		if (qtd < 0) qtd = 0;
		ammoCapacity = qtd;
	}
	
	public virtual void SetShots (int qtd) {
		if (qtd < 0) qtd = 0;		
		shots = qtd;
	}
	
	public virtual bool CheckArea () {
		const float MINZ = 10;
		const float MAXZ = 80;
		const float MINX = -30;
		const float MAXX = 30;
  		bool result = false;
		if (transform.position.x > MINX && transform.position.x < MAXX)
			if (transform.position.z > MINZ && transform.position.z < MAXZ) result = true;
		return result;
	}
}
