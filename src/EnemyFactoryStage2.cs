/*
 * Runs stage two's enemy timeline. Start builds four enemy pools, one hidden boss and three hidden
 * barrier copies. Update then adds frame time to a clock and, each time the clock passes the next
 * milestone, sends one enemyList entry to its wave method. Milestones add up each entry's
 * interval, so an interval is the gap after the previous spawn, not an absolute time. Wave methods
 * take ships from the pools and set their drops, and the boss entry also changes the camera music
 * and hides the quest counter.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyFactoryStage2 : MonoBehaviour
{
	public AudioClip bossMusic;
	public GameObject boss2ShadowBomber;
	public GameObject[] barriers;
	public EnemySpawn2[] enemyList;
	
	private float clock;
	private string enemy;
	
	private int i;
	private float milestone;
	
	private GameObject poolDoubleMissile;
	private GameObject poolQuadShooter;
	private GameObject poolStarMine;
	private GameObject poolQuest2;
	private GameObject poolBoss;
	
	private QuestCounter questCounter;
	private int barrierCounter;
	
	public virtual void  Start (){
		questCounter = (QuestCounter)GameObject.Find("QuestCounter").GetComponent(typeof(QuestCounter));
		barrierCounter = 0;
		
		enemy = "_Enemies/";
		
		clock = 0;
		i = 0;
		// The first spawn fires once the clock reaches the first entry's interval, so enemyList
		// needs at least one entry here.
		milestone = enemyList[i].interval;
		
		poolDoubleMissile = Instantiate(Resources.Load( enemy + "PoolEnemies"), new Vector3(0,400,0), Quaternion.identity) as GameObject;
		(poolDoubleMissile.GetComponent(typeof(PoolEnemies)) as PoolEnemies).enemyPrefabName = "DoubleMissile";
		(poolDoubleMissile.GetComponent(typeof(PoolEnemies)) as PoolEnemies).poolSize = 10;
		
		poolQuadShooter = Instantiate(Resources.Load( enemy + "PoolEnemies"), new Vector3(0,400,0), Quaternion.identity) as GameObject;
		(poolQuadShooter.GetComponent(typeof(PoolEnemies)) as PoolEnemies).enemyPrefabName = "QuadShooter";
		(poolQuadShooter.GetComponent(typeof(PoolEnemies)) as PoolEnemies).poolSize = 8;
		
		poolStarMine = Instantiate(Resources.Load( enemy + "PoolEnemies"), new Vector3(0,400,0), Quaternion.identity) as GameObject;
		(poolStarMine.GetComponent(typeof(PoolEnemies)) as PoolEnemies).enemyPrefabName = "StarMine";
		(poolStarMine.GetComponent(typeof(PoolEnemies)) as PoolEnemies).poolSize = 8;
		
		poolQuest2 = Instantiate(Resources.Load( enemy + "PoolEnemies"), new Vector3(0,400,0), Quaternion.identity) as GameObject;
		(poolQuest2.GetComponent(typeof(PoolEnemies)) as PoolEnemies).enemyPrefabName = "Quest2launcher";
		(poolQuest2.GetComponent(typeof(PoolEnemies)) as PoolEnemies).poolSize = 3;
		
		poolBoss = (GameObject)Instantiate(boss2ShadowBomber, new Vector3(-5,4,110),Quaternion.Euler(270,180,0));
		poolBoss.gameObject.SetActiveRecursively(false);
		
		// Each barrier prefab slot is replaced by its hidden scene instance, so barriers needs at
		// least three entries, which Barrier later indexes.
		for(var a = 0; a < 3; a++)
		{
			barriers[a] = Instantiate(barriers[a], new Vector3(0,5,117), Quaternion.identity) as GameObject;
			barriers[a].gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void  Update (){
		clock += Time.deltaTime;
		
		// At most one entry fires per frame, so entries whose milestones have passed fire on
		// following frames. Once i passes the last index, dispatch stops. For example, intervals 2
		// and 3 spawn at clock 2 and clock 5.
		if(!(clock < milestone) && i <= enemyList.Length - 1)
		{
			MyEnemies2 myEnemy = enemyList[i].enemy;
			
			if(myEnemy == MyEnemies2.DoubleMissile) StartCoroutine(DoubleMissile(enemyList[i].coord));
			else if(myEnemy == MyEnemies2.QuadShooter) QuadShooter(enemyList[i].coord);
			else if(myEnemy == MyEnemies2.StarMine) StartCoroutine(StarMine(enemyList[i].coord));
			else if(myEnemy == MyEnemies2.Quest2) Quest2(enemyList[i].coord);
			else if(myEnemy == MyEnemies2.Barrier) Barrier(enemyList[i].coord);
			else if(myEnemy == MyEnemies2.Boss2ShadowBomber) Boss2ShadowBomber(enemyList[i].coord);
			else Debug.Log("Enemy Unknow");
			
			// The milestone moves forward by the next entry's gap before i advances, and the last
			// entry adds nothing.
			if(i < enemyList.Length - 1) milestone += enemyList[i+1].interval;
			else Debug.Log("Factory Shut Down . . .");
			
			i++;
		}
	}
	
	// Attack Waves
	public virtual IEnumerator  DoubleMissile (Vector3 myPos){
		var j = 0;
		GameObject myShip = null;
		
		while(j < 9)
		{
			// Nine ships alternate between x = 5 and x = -5, 0.8 s apart, and the ninth (j == 8)
			// drops PowerRed.
			if(j % 2 == 0) myPos.x = 5;
			else myPos.x = -5;
			
			myShip = (poolDoubleMissile.GetComponent(typeof(PoolEnemies)) as PoolEnemies).MakeEnemy(myPos, Quaternion.Euler(0, -180, 0));
			if(j == 8) (myShip.GetComponent(typeof(EnemyData)) as EnemyData).drop = "PowerRed";
			else (myShip.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystal R";
			
			yield return new WaitForSeconds(0.8f);
			j++;
		}
	}
	
	public virtual void  QuadShooter (Vector3 myPos){
		int a;
		Vector3 posFire;
		GameObject myShip = null;
		
		posFire = myPos;
		
		for(a = 0; a < 3; a++)
		{
			myShip = (poolQuadShooter.GetComponent(typeof(PoolEnemies)) as PoolEnemies).MakeEnemy(posFire, Quaternion.Euler(0, -180, 0));
			(myShip.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystal3";
			
			// All three shooters appear in the same frame, 20 units apart along x from myPos.
			posFire += Vector3.right * 20;
		}
	}
	
	public virtual IEnumerator  StarMine (Vector3 myPos){
		int j = 0;
		Vector3 enemyPos;
		GameObject myShip = null;
		
		enemyPos = myPos;
		
		while(j < 9)
		{
			// Mines at j 0 to 3 step right 10 units from myPos, then the row restarts at myPos for
			// j 4 to 8, and the first mine of that second row drops PowerBlue.
			if(j == 4) enemyPos = myPos;
			
			myShip = (poolStarMine.GetComponent(typeof(PoolEnemies)) as PoolEnemies).MakeEnemy(enemyPos, Quaternion.Euler(0, -180, 0));
			
			if(j == 4) (myShip.GetComponent(typeof(EnemyData)) as EnemyData).drop = "PowerBlue";
			else (myShip.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystal B";
			
			yield return new WaitForSeconds(0.5f);
			enemyPos += Vector3.right * 10;
			j++;
		}
	}
	// Barrier
	public virtual void  Barrier (Vector3 myPos){
		// x is clamped to 0..2 and then truncated to a barrier index, for example 1.7 gives 1, 5
		// gives 2 and -3 gives 0.
		if(myPos.x >= 0) {
			if(myPos.x <= 2) {} else myPos.x = 2;
		} else myPos.x = 0;
		
		barrierCounter = (int)myPos.x;
		
		barriers[barrierCounter].gameObject.SetActiveRecursively(true);
	}
	
	// Quests
	public virtual void  Quest2 (Vector3 myPos){
		
		GameObject myShip = null;
		
		myShip = (GameObject)Instantiate(Resources.Load(enemy + "Quest2launcher"), myPos, Quaternion.Euler(0, -180, 0));
		// The rename lets the absolute-path Find below reach this launcher's MainLauncher child,
		// which receives the shared quest counter.
		myShip.name = "Quest2";
		(GameObject.Find("/Quest2/MainLauncher").GetComponent(typeof(EnemyData)) as EnemyData).questCounter = questCounter;
	}
	
	// Boss Stage2
	public virtual void  Boss2ShadowBomber (Vector3 myPos){
		StartCoroutine(BossMusic());
		
		poolBoss.gameObject.SetActiveRecursively(true);
		questCounter.gameObject.SetActiveRecursively(false);
	}
	
	public virtual IEnumerator  BossMusic (){
		AudioSource mainAudio = null;
		
		mainAudio = GameObject.Find("Cenario/Main Camera").GetComponent(typeof(AudioSource)) as AudioSource;
		
		if(mainAudio)
		{
			// Volume drops by 0.1 every 0.1 s, about one second from full, before bossMusic starts
			// at full volume. Without a camera AudioSource, the music stays as it is.
			while(mainAudio.volume > 0)
			{
				mainAudio.volume -= 0.1f;
				yield return new WaitForSeconds(0.1f);
			}
			
			mainAudio.clip = bossMusic;
			mainAudio.volume = 1;
			mainAudio.Play();
		}
	}
	
	/// <summary>
	/// Seconds added up from Time.deltaTime across all Update calls, the same clock the milestones
	/// are measured against.
	/// </summary>
	public virtual float  GetClock (){
		return clock;
	}
}
