/*
 * Runs an asteroid-drill boss. It stops the boss's forward travel near z 55, bounces it between x
 * -10 and 10, copies its hit points onto the shared health bar each frame, and fires a rock from
 * each of three launch points every second. Start caches components and starts two coroutines,
 * each delayed one frame, that bind the rock pools and set up the health bar, so MakeRock uses
 * whichever pool set the scene holds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AIBossAsteroidDrill : MonoBehaviour
{
	private Transform shootLeft;

	private Transform shootMid;

	private Transform shootRight;

	private PoolEnemies poolRockSoft;

	private PoolEnemies poolRockHard;

	private PoolEnemies poolRockRad;

	private EnemyMove enemyMove;

	private EnemyData enemyData;

	private GUIenemyHealth enemyHealth;

	private RandomNumber random;

	private float clock;

	public virtual void Start()
	{
		this.enemyMove = (EnemyMove)this.GetComponent(typeof(EnemyMove));
		this.enemyData = (EnemyData)this.GetComponent(typeof(EnemyData));
		this.enemyHealth = (GUIenemyHealth)GameObject.Find("/FaseDados").GetComponent(typeof(GUIenemyHealth));
		this.random = (RandomNumber)this.GetComponent(typeof(RandomNumber));
		StartCoroutine(SetPools());
		StartCoroutine(ActiveHealthBar());
		this.shootLeft = GameObject.Find("Boss6AsteroidDrill(Clone)/ShootPointLeft").gameObject.transform;
		this.shootMid = GameObject.Find("Boss6AsteroidDrill(Clone)/ShootPointMid").gameObject.transform;
		this.shootRight = GameObject.Find("Boss6AsteroidDrill(Clone)/ShootPointRight").gameObject.transform;
	}

	public virtual void Update()
	{
		this.enemyHealth.SetCurHealth(this.enemyData.GetHitPoints());
		if (!(this.transform.position.z >= 55) && this.enemyMove.GetZspeed() != 0)
		{
			this.enemyMove.SetZspeed(0);
		}
		// Past either edge, the sideways speed is turned to point back inside the band; between
		// the edges the current direction is kept.
		if (!(this.transform.position.x >= -10) && this.enemyMove.GetXspeed() != 3)
		{
			this.enemyMove.SetXspeed(3);
		}
		else
		{
			if (!(this.transform.position.x <= 10) && this.enemyMove.GetXspeed() != -3)
			{
				this.enemyMove.SetXspeed(-3);
			}
		}
		this.clock += Time.deltaTime;
		// Any time left over past one second is dropped rather than carried into the next volley.
		if (!(this.clock <= 1f))
		{
			this.clock = 0f;
			this.MakeRock(this.shootRight);
			this.MakeRock(this.shootLeft);
			this.MakeRock(this.shootMid);
		}
	}

	/// <summary>
	/// The first roll picks the pool: 2 or less gives soft, 3 gives hard, and anything higher the
	/// third pool. The second roll sets the drift size as three times its value, and the third
	/// roll's parity sets the side, so speedRoll 2 with signRoll 5 gives xspeed -6. Every rock gets
	/// zspeed -30.
	/// </summary>
	public virtual void MakeRock(Transform shootPoint)
	{
		GameObject enemy = null;
		int typeRoll = this.random.GetRandomNumber();
		int speedRoll = this.random.GetRandomNumber();
		int signRoll = this.random.GetRandomNumber();
		if (typeRoll <= 2)
		{
			enemy = this.poolRockSoft.MakeEnemy(shootPoint.position, shootPoint.rotation);
		}
		else
		{
			if (typeRoll <= 3)
			{
				enemy = this.poolRockHard.MakeEnemy(shootPoint.position, shootPoint.rotation);
			}
			else
			{
				enemy = this.poolRockRad.MakeEnemy(shootPoint.position, shootPoint.rotation);
			}
		}
		((EnemyMove)enemy.GetComponent(typeof(EnemyMove))).zspeed = -30;
		if (signRoll % 2 == 0)
		{
			((EnemyMove)enemy.GetComponent(typeof(EnemyMove))).xspeed = 3 * speedRoll;
		}
		else
		{
			((EnemyMove)enemy.GetComponent(typeof(EnemyMove))).xspeed = -3 * speedRoll;
		}
	}

	/// <summary>
	/// If the scene has no PoolRockSoft, this hides particleStone and falls back to SetPools9,
	/// which binds the pools ending in 9 one frame later; otherwise it hides particleSnow.
	/// </summary>
	public virtual IEnumerator SetPools()
	{
		GameObject pool = null;
		yield return null;
		pool = GameObject.Find("PoolRockSoft");
		if (!pool)
		{
			GameObject.Find("particleStone").SetActiveRecursively(false);
			StartCoroutine(SetPools9());
			yield break;
		}
		GameObject.Find("particleSnow").SetActiveRecursively(false);
		this.poolRockSoft = (PoolEnemies)pool.GetComponent(typeof(PoolEnemies));
		this.poolRockHard = (PoolEnemies)GameObject.Find("PoolRockHard").GetComponent(typeof(PoolEnemies));
		this.poolRockRad = (PoolEnemies)GameObject.Find("PoolRockRad").GetComponent(typeof(PoolEnemies));
	}

	public virtual IEnumerator SetPools9()
	{
		yield return null;
		this.poolRockSoft = (PoolEnemies)GameObject.Find("PoolRockSoft9").GetComponent(typeof(PoolEnemies));
		this.poolRockHard = (PoolEnemies)GameObject.Find("PoolRockHard9").GetComponent(typeof(PoolEnemies));
		this.poolRockRad = (PoolEnemies)GameObject.Find("PoolRockRad9").GetComponent(typeof(PoolEnemies));
	}

	public virtual IEnumerator ActiveHealthBar()
	{
		yield return null;
		this.enemyHealth.SetMaxHealth(this.enemyData.GetResetHitPoints());
		this.enemyHealth.SetIsEnabled(true);
	}
}
