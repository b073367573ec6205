/*
 * Runs a timed spawn schedule for one stage. Start builds six enemy pools, the inactive boss and
 * four inactive barrier copies. Update then advances a clock by frame time, and each time the
 * clock passes the next cumulative milestone it sends the current enemyList entry to the matching
 * spawn method. The index i and milestone move together, so entries fire strictly in array order
 * and at most one per frame. Battleships come from their pools at fixed spawn points with a drop
 * name set, and barriers are switched on one after another. The boss entry activates the boss,
 * hides the quest counter and starts a coroutine that fades the camera's music into bossMusic.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyFactoryStage5 : MonoBehaviour {
	public AudioClip bossMusic;
	public GameObject boss5ShadowHunter;
	public GameObject[] barriers;
	/// <summary>
	/// Ordered schedule in which each entry's interval is the delay after the previous entry, not
	/// an absolute time.
	/// </summary>
	public EnemySpawn5[] enemyList;
	private float clock;
	private string enemy;
	private int i;
	/// <summary>
	/// Absolute clock time at which entry i fires: the running sum of intervals up to and including
	/// i.
	/// </summary>
	private float milestone;
	private GameObject poolBattleshipVGreen;
	private GameObject poolBattleshipVBlue;
	private GameObject poolBattleshipVRed;
	private GameObject poolBattleshipHGreen;
	private GameObject poolBattleshipHBlue;
	private GameObject poolBattleshipHRed;
	private GameObject poolBoss;
	private QuestCounter questCounter;
	/// <summary>
	/// Index of the next barrier instance to switch on; it only grows.
	/// </summary>
	private int barrierCounter;
	
	public virtual void Start () {
			questCounter = (QuestCounter)GameObject.Find("QuestCounter").GetComponent(typeof(QuestCounter));
			barrierCounter = 0;
			enemy = "_Enemies/";
			clock = 0;
			i = 0;
			// Entry 0 is read before any spawning, so an empty enemyList makes Start throw.
			milestone = enemyList[i].interval;
			// Each pool is a fresh copy of the same resource, parked at y 400, then told which
			// prefab to hold and to keep three of them.
			poolBattleshipVGreen = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
			((PoolEnemies)poolBattleshipVGreen.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "BattleshipVGreen";
			((PoolEnemies)poolBattleshipVGreen.GetComponent(typeof(PoolEnemies))).poolSize = 3;
			poolBattleshipVBlue = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
			((PoolEnemies)poolBattleshipVBlue.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "BattleshipVBlue";
			((PoolEnemies)poolBattleshipVBlue.GetComponent(typeof(PoolEnemies))).poolSize = 3;
			poolBattleshipVRed = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
			((PoolEnemies)poolBattleshipVRed.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "BattleshipVRed";
			((PoolEnemies)poolBattleshipVRed.GetComponent(typeof(PoolEnemies))).poolSize = 3;
			poolBattleshipHGreen = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
			((PoolEnemies)poolBattleshipHGreen.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "BattleshipHGreen";
			((PoolEnemies)poolBattleshipHGreen.GetComponent(typeof(PoolEnemies))).poolSize = 3;
			poolBattleshipHBlue = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
			((PoolEnemies)poolBattleshipHBlue.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "BattleshipHBlue";
			((PoolEnemies)poolBattleshipHBlue.GetComponent(typeof(PoolEnemies))).poolSize = 3;
			poolBattleshipHRed = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
			((PoolEnemies)poolBattleshipHRed.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "BattleshipHRed";
			((PoolEnemies)poolBattleshipHRed.GetComponent(typeof(PoolEnemies))).poolSize = 3;
			// The boss is created up front and kept inactive, so the boss entry only has to switch
			// it on and move it.
			poolBoss = (GameObject)Instantiate(boss5ShadowHunter, new Vector3(0, 5, 100), Quaternion.Euler(270, 180, 0));
			poolBoss.gameObject.SetActiveRecursively(false);

			// The barriers array needs at least four slots. Each slot's prefab reference is
			// replaced by its own scene instance, so later Barrier calls act on live objects.
			for(int z=0; z<4; z++)
			{
				barriers[z] = Instantiate(barriers[z], new Vector3(8, -6, 119), Quaternion.Euler(0, -180, 0)) as GameObject;
				barriers[z].gameObject.name = "Stage5QuestTower";
				barriers[z].gameObject.SetActiveRecursively(false);
			}
	}

	public virtual void Update () {
			clock = clock + Time.deltaTime;
			// The index test stops spawning once i passes the last entry, while clock keeps
			// counting. Example: intervals 2, 3 and 1 fire at 2 s, 5 s and 6 s.
			if (clock>=milestone && i<=enemyList.Length-1)
			{
				if (enemyList[i].enemy==MyEnemies5.BattleshipVGreen) { BattleshipVGreen(enemyList[i].coord);
				} else { if (enemyList[i].enemy==MyEnemies5.BattleshipVBlue) { BattleshipVBlue(enemyList[i].coord);
				} else { if (enemyList[i].enemy==MyEnemies5.BattleshipVRed) { BattleshipVRed(enemyList[i].coord);
				} else { if (enemyList[i].enemy==MyEnemies5.BattleshipHGreen) { BattleshipHGreen(enemyList[i].coord);
				} else { if (enemyList[i].enemy==MyEnemies5.BattleshipHBlue) { BattleshipHBlue(enemyList[i].coord);
				} else { if (enemyList[i].enemy==MyEnemies5.BattleshipHRed) { BattleshipHRed(enemyList[i].coord);
				} else { if (enemyList[i].enemy==MyEnemies5.Barrier) { Barrier(enemyList[i].coord);
				} else { if (enemyList[i].enemy==MyEnemies5.Boss5ShadowHunter) { Boss5ShadowHunter(enemyList[i].coord);
				} else { Debug.Log("Enemy Unknow");
				}}}}}}}}
				// The next entry's delay is added before i moves on. An entry with a zero interval
				// therefore fires on the following frame, not the same one.
				if (i<enemyList.Length-1) { milestone = milestone + enemyList[i+1].interval;
				} else { Debug.Log("Factory Shut Down . . .");
				}
				i = i + 1;
			}
	}

	public virtual void BattleshipVGreen(Vector3 myPos) {
			GameObject battleship = null;
			// Vertical green ships spawn at a fixed left-side point turned -180 degrees around y
			// and get the BattleshipDropV drop.
			battleship = ((PoolEnemies)poolBattleshipVGreen.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(-16, 5, 94), Quaternion.Euler(0, -180, 0));
			((EnemyData)battleship.GetComponent(typeof(EnemyData))).drop = "BattleshipDropV";
	}

	public virtual void BattleshipVBlue(Vector3 myPos) {
			GameObject battleship = null;
			battleship = ((PoolEnemies)poolBattleshipVBlue.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(18, 5, 94), Quaternion.Euler(0, -180, 0));
			((EnemyData)battleship.GetComponent(typeof(EnemyData))).drop = "BattleshipDropV";
	}

	public virtual void BattleshipVRed(Vector3 myPos) {
			GameObject battleship = null;
			battleship = ((PoolEnemies)poolBattleshipVRed.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(18, 5, 94), Quaternion.Euler(0, -180, 0));
			((EnemyData)battleship.GetComponent(typeof(EnemyData))).drop = "BattleshipDropV";
	}

	public virtual void BattleshipHGreen(Vector3 myPos) {
			GameObject battleship = null;
			// Horizontal ships enter from the sides: this one from x 33 turned 270 degrees, the
			// red one from x -33 turned 90.
			battleship = ((PoolEnemies)poolBattleshipHGreen.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(33, 5, 80), Quaternion.Euler(0, 270, 0));
			((EnemyData)battleship.GetComponent(typeof(EnemyData))).drop = "BattleshipDrop";
	}

	public virtual void BattleshipHBlue(Vector3 myPos) {
			GameObject battleship = null;
			battleship = ((PoolEnemies)poolBattleshipHBlue.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(-34, 5, 82.5f), Quaternion.Euler(0, 90, 0));
			((EnemyData)battleship.GetComponent(typeof(EnemyData))).drop = "BattleshipDropL";
	}

	public virtual void BattleshipHRed(Vector3 myPos) {
			GameObject battleship = null;
			battleship = ((PoolEnemies)poolBattleshipHRed.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(-33, 5, 80), Quaternion.Euler(0, 90, 0));
			((EnemyData)battleship.GetComponent(typeof(EnemyData))).drop = "BattleshipDrop";
	}

	/// <summary>
	/// Any negative x snaps to -8 and any positive x to 8, while an x of exactly 0 stays 0. Each
	/// call takes the next barrier in order, so the schedule can hold no more barrier entries than
	/// the array has instances.
	/// </summary>
	public virtual void Barrier(Vector3 myPos) {
			if (myPos.x<0) { myPos.x = -8;
			} else { if (myPos.x>0) myPos.x = 8;
			}
			barriers[barrierCounter].gameObject.SetActiveRecursively(true);
			barriers[barrierCounter].gameObject.transform.position = new Vector3(myPos.x, -6, 119);
			barrierCounter++;
	}

	/// <summary>
	/// The boss is moved to the entry's coordinate after it is activated, and the quest counter is
	/// hidden for the fight.
	/// </summary>
	public virtual void Boss5ShadowHunter(Vector3 myPos) {
			StartCoroutine("BossMusic");
			poolBoss.gameObject.SetActiveRecursively(true);
			poolBoss.gameObject.transform.position = myPos;
			questCounter.gameObject.SetActiveRecursively(false);
	}

	public virtual IEnumerator BossMusic() {
			AudioSource mainAudio = null;
			mainAudio = (AudioSource)GameObject.Find("Cenario/Main Camera").GetComponent(typeof(AudioSource));
			if (mainAudio) {
				// The volume drops by 0.1 every 0.1 s, so from full volume the fade takes about
				// ten steps before the boss clip starts at full volume.
				while (mainAudio.volume>0) {
					mainAudio.volume = mainAudio.volume - 0.1f;
					yield return new WaitForSeconds(0.1f);
				}
				mainAudio.clip = bossMusic;
				mainAudio.volume = 1;
				mainAudio.Play();
			}
	}

	/// <summary>
	/// Seconds of frame time accumulated since Start.
	/// </summary>
	public virtual float GetClock() {
			return clock;
	}

	public virtual void Main() {
	}

}
