/*
 * Runs a repeating attack cycle for a tank. First comes a volley of Attack1 bursts from every
 * shooter, then one Attack2 salvo from every launcher. Each shot is a copy of the ammo prefab
 * placed at that transform's pose.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIheavyTank : MonoBehaviour
{
	public GameObject launchAmmo;
	public GameObject shootAmmo;
	public Transform[] launchers;
	public Transform[] shooters;
	float clock;

	public virtual void OnEnable ()
	{
		clock = 0;
	}

	public virtual void Update ()
	{
		clock += Time.deltaTime;
		if (clock > 2 && clock < 4)
		{
			// Jumping the clock by 2 pushes it past 4, so Attack1 starts once per cycle; e.g. 2.1
			// becomes 4.1.
			clock += 2;
			StartCoroutine(Attack1());
		}
		if (clock > 8)
		{	
			clock = 0;
			Attack2();
		}
	}

	public virtual IEnumerator Attack1 ()
	{
		// Five rounds, half a second apart.
		for (int j = 0; j < 5; j++)
		{
			for (int i = 0,count = shooters.Length; i < count; i++)
				Object.Instantiate(shootAmmo,shooters[i].transform.position, shooters[i].transform.rotation);
			yield return new WaitForSeconds(0.5f);
		}
	}

	public virtual void Attack2 ()
	{
		for (int i = 0,count = launchers.Length; i < count; i++)
			Object.Instantiate(launchAmmo,launchers[i].transform.position, launchers[i].transform.rotation);
	}
}
