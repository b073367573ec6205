/*
 * Launches enemies from a pool at this object's position and rotation every fireRate seconds,
 * sending each along negative z and randomly picking one of three sideways speeds and drop names.
 * Until a PoolEnemies component is found, each frame starts a coroutine that looks for the object
 * "/Pool" plus resourceName one frame later.
 */
using UnityEngine;
[System.Serializable]
public class PoolRockLauncher : UnityEngine.MonoBehaviour
{
	public string resourceName;

	public float fireRate;

	private PoolEnemies poolEnemies;

	private float clock;

	public virtual void Start()
	{
		this.clock = 0;
	}

	public virtual void Update()
	{
		this.clock = this.clock + Time.deltaTime;
		// Launching needs both enough elapsed time and a found pool; while the pool is missing,
		// clock keeps growing, so the first launch can happen on the frame the pool appears.
		if (!(this.clock < this.fireRate) && this.poolEnemies)
		{
			this.clock = 0;
			UnityEngine.GameObject go = this.poolEnemies.MakeEnemy(this.transform.position, this.transform.rotation);
			(go.GetComponent(typeof(EnemyMove)) as EnemyMove).SetZspeed(-20f);
			// A float from 0 to 3 is split into thirds: for example, 0.4 gives x speed -10, 1.5
			// gives 10 and 2.7 gives 0, each with its own drop name.
			float value = UnityEngine.Random.Range(0f, 3f);
			if (value < 1)
			{
				(go.GetComponent(typeof(EnemyMove)) as EnemyMove).SetXspeed(-10f);
				(go.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystal";
			}
			else if (value < 2)
			{
				(go.GetComponent(typeof(EnemyMove)) as EnemyMove).SetXspeed(10f);
				(go.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystal R";
			}
			else
			{
				(go.GetComponent(typeof(EnemyMove)) as EnemyMove).SetXspeed(0f);
				(go.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystal B";
			}
		}
		else if (!this.poolEnemies)
		{
			this.StartCoroutine(this.ResetMe());
		}
	}

	public virtual System.Collections.IEnumerator ResetMe()
	{
		yield return null;
		UnityEngine.GameObject go = UnityEngine.GameObject.Find("/Pool" + this.resourceName);
		if (go)
		{
			this.poolEnemies = go.GetComponent(typeof(PoolEnemies)) as PoolEnemies;
		}
	}

	public virtual void Main()
	{
	}
}
