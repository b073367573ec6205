/*
 * Follows the same timed-schedule scheme for an asteroid stage. Start builds the inactive boss,
 * pools for drills and three rock types, and inactive copies of every barrier. Update fires each
 * enemyList entry once the clock reaches the running sum of intervals and dispatches it by enemy
 * kind. Barriers here are picked by index from the entry's x rather than in sequence, and SetClock
 * lets callers move the schedule clock.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One schedule entry: the delay after the previous entry, the enemy kind and the spawn coordinate,
/// serializable so it can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class EnemySpawn6 {
	public float interval;
	public MyEnemies6 enemy;
	public Vector3 coord;
	
	public EnemySpawn6() {
	}
}

[System.Serializable]
public class EnemyFactoryStage6 : MonoBehaviour {
	public AudioClip bossMusic;
	public GameObject boss6AsteroidDrill;
	public GameObject[] barriers;
	public EnemySpawn6[] enemyList;
	private GameObject poolRockSoft;
	private GameObject poolRockHard;
	private GameObject poolRockRad;
	private GameObject poolAsteroidDrill;
	private float clock;
	private string enemy;
	private int i;
	private float milestone;
	private GameObject poolBoss;
	private QuestCounter questCounter;
	private int barrierCounter;
	
	public virtual void Start () {
			questCounter = (QuestCounter)GameObject.Find("QuestCounter").GetComponent(typeof(QuestCounter));
			barrierCounter = 0;
			enemy = "_Enemies/";
			clock = 0;
			i = 0;
			// enemyList needs at least one entry here.
			milestone = enemyList[i].interval;
			// The boss is placed at its fight position now and only switched on later.
			poolBoss = (GameObject)Instantiate(boss6AsteroidDrill, new Vector3(0, 3, 100), Quaternion.identity);
			poolBoss.gameObject.SetActiveRecursively(false);
			poolAsteroidDrill = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
			((PoolEnemies)poolAsteroidDrill.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "AsteroidDrill";
			((PoolEnemies)poolAsteroidDrill.GetComponent(typeof(PoolEnemies))).poolSize = 6;
			// Soft and hard rocks keep 30 instances each and the radioactive rock one, while
			// drills keep six because each drill entry spawns two.
			poolRockSoft = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
			((PoolEnemies)poolRockSoft.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "RockSoft";
			((PoolEnemies)poolRockSoft.GetComponent(typeof(PoolEnemies))).poolSize = 30;
			poolRockHard = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
			((PoolEnemies)poolRockHard.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "RockHard";
			((PoolEnemies)poolRockHard.GetComponent(typeof(PoolEnemies))).poolSize = 30;
			poolRockRad = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
			((PoolEnemies)poolRockRad.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "RockRad";
			((PoolEnemies)poolRockRad.GetComponent(typeof(PoolEnemies))).poolSize = 1;
			// Every barrier slot is replaced by an inactive instance at the same point.
			for(int z=0; z<barriers.Length; z++)
			{
				barriers[z] = Instantiate(barriers[z], new Vector3(0, 5, 90), Quaternion.identity) as GameObject;
				barriers[z].gameObject.SetActiveRecursively(false);
			}
	}

	public virtual void Update () {
			clock = clock + Time.deltaTime;
			// At most one entry fires per frame. After the last entry, i runs past the end and
			// nothing more spawns.
			if (clock>=milestone && i<=enemyList.Length-1)
			{
				if (enemyList[i].enemy==MyEnemies6.Barrier) { Barrier(enemyList[i].coord);
				} else { if (enemyList[i].enemy==MyEnemies6.Boss6AsteroidDrill) { Boss6AsteroidDrill(enemyList[i].coord);
				} else { if (enemyList[i].enemy==MyEnemies6.AsteroidDrill) { AsteroidDrill(enemyList[i].coord);
				} else { if (enemyList[i].enemy==MyEnemies6.RockHard) { RockHard(enemyList[i].coord);
				} else { if (enemyList[i].enemy==MyEnemies6.RockRad) { RockRad(enemyList[i].coord);
				} else { Debug.Log("Enemy Unknow");
				}}}}}
				if (i<enemyList.Length-1) { milestone = milestone + enemyList[i+1].interval;
				} else { Debug.Log("Factory Shut Down . . .");
				}
				i = i + 1;
			}
	}

	/// <summary>
	/// x is clamped into 0 to Length-1 and truncated to an index. Example with three barriers: x -2
	/// gives 0, 1.7 gives 1 and 9 gives 2.
	/// </summary>
	public virtual void Barrier(Vector3 myPos) {
			if (myPos.x<0) { myPos.x = 0;
			} else { if (myPos.x>barriers.Length - 1) myPos.x = barriers.Length - 1;
			}
			barrierCounter = (int)myPos.x;
			barriers[barrierCounter].gameObject.SetActiveRecursively(true);
	}

	public virtual void AsteroidDrill(Vector3 myPos) {
			GameObject asteroidDrill = null;
			// Each entry spawns a pair ten units left and right of the coordinate, both dropping
			// ChargeCrystal3.
			asteroidDrill = ((PoolEnemies)poolAsteroidDrill.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(myPos.x - 10, myPos.y, myPos.z), Quaternion.identity);
			((EnemyData)asteroidDrill.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal3";
			asteroidDrill = ((PoolEnemies)poolAsteroidDrill.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(myPos.x + 10, myPos.y, myPos.z), Quaternion.identity);
			((EnemyData)asteroidDrill.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal3";
	}

	public virtual void RockRad(Vector3 myPos) {
			((PoolEnemies)poolRockRad.GetComponent(typeof(PoolEnemies))).MakeEnemy(myPos, Quaternion.identity);
	}

	public virtual void RockHard(Vector3 myPos) {
			((PoolEnemies)poolRockHard.GetComponent(typeof(PoolEnemies))).MakeEnemy(myPos, Quaternion.identity);
	}

	/// <summary>
	/// The boss is not moved here; it appears where Start placed it.
	/// </summary>
	public virtual void Boss6AsteroidDrill(Vector3 myPos) {
			StartCoroutine("BossMusic");
			poolBoss.gameObject.SetActiveRecursively(true);
			questCounter.gameObject.SetActiveRecursively(false);
	}

	public virtual IEnumerator BossMusic() {
			AudioSource mainAudio = null;
			mainAudio = (AudioSource)GameObject.Find("Cenario/Main Camera").GetComponent(typeof(AudioSource));
			if (mainAudio) {
				while (mainAudio.volume>0) {
					mainAudio.volume = mainAudio.volume - 0.1f;
					yield return new WaitForSeconds(0.1f);
				}
				mainAudio.clip = bossMusic;
				mainAudio.volume = 1;
				mainAudio.Play();
			}
	}

	public virtual float GetClock() {
			return clock;
	}

	/// <summary>
	/// Negative values clamp to 0 and milestone is left as is. Moving the clock past several
	/// milestones makes those entries fire one per frame until the next one is ahead, and moving it
	/// back delays them.
	/// </summary>
	public virtual void SetClock(float f) {
			if (f<0) f = 0;
			clock = f;
	}

	public virtual void Main() {
	}

}
