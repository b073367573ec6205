/*
 * Runs stage 7's enemy schedule. Start builds inactive pools for ramps, mines, dual cannons,
 * transports, the boss and the barriers. Update then walks enemyList in order, firing each entry
 * once the running clock reaches its cumulative time. Each entry's enemy kind selects a spawn
 * method that draws from those pools. The boss entry also hands over to the boss music and hides
 * the quest counter.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class EnemyFactoryStage7 : MonoBehaviour {	
	public AudioClip bossMusic;
	public GameObject boss7MineLauncher;
	public GameObject[] barriers;
	/// <summary>
	/// Read in order. Each entry's interval is the delay after the previous entry, and the list
	/// must not be empty, because Start reads its first element.
	/// </summary>
	public EnemySpawn7[] enemyList;

	private GameObject poolRamp;
	private GameObject poolMineR;
	private GameObject poolMineG;
	private GameObject poolMineB;
	private GameObject poolDualCannon7;
	private ArrayList poolTransport;
	private GameObject poolBoss;
	/// <summary>
	/// Seconds since Start, advanced in Update. SetClock can move it.
	/// </summary>
	private float clock;
	private string enemy;
	/// <summary>
	/// Index of the next enemyList entry to fire. It is never reset, so the schedule runs once.
	/// </summary>
	private int i;
	/// <summary>
	/// Clock time at which entry i fires: the sum of the intervals of entries 0 through i.
	/// </summary>
	private float milestone;
	private QuestCounter questCounter;
	private int barrierCounter;
	/// <summary>
	/// Index of the next unused pooled transport. Each Transport call advances it by three.
	/// </summary>
	private int transportNum;
	
	public virtual void Start(){
		questCounter = (QuestCounter)GameObject.Find("QuestCounter").GetComponent(typeof(QuestCounter));
		barrierCounter = 0;
		enemy = "_Enemies/";
		clock = 0;
		i = 0;	
		// With intervals 2, 3 and 5, the entries fire at clock 2, 5 and 10.
		milestone = enemyList[i].interval;
		
		// Each pool is parked at (0,400,100) and told its prefab name and size. The red, green and
		// blue mine pools are later handed to the boss.
		poolRamp = Instantiate(Resources.Load(enemy+"PoolEnemies"), new Vector3(0,400,100), Quaternion.identity) as GameObject;
		((PoolEnemies)poolRamp.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "Ramp";
		((PoolEnemies)poolRamp.GetComponent(typeof(PoolEnemies))).poolSize = 6;
			
		poolMineR = Instantiate(Resources.Load(enemy+"PoolEnemies"), new Vector3(0,400,100), Quaternion.identity) as GameObject;
		((PoolEnemies)poolMineR.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "StarMineR";
		((PoolEnemies)poolMineR.GetComponent(typeof(PoolEnemies))).poolSize = 16;
		
		poolMineB = Instantiate(Resources.Load(enemy+"PoolEnemies"), new Vector3(0,400,100), Quaternion.identity) as GameObject;
		((PoolEnemies)poolMineB.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "StarMineB";
		((PoolEnemies)poolMineB.GetComponent(typeof(PoolEnemies))).poolSize = 16;
				
		poolMineG = Instantiate(Resources.Load(enemy+"PoolEnemies"), new Vector3(0,400,100), Quaternion.identity) as GameObject;
		((PoolEnemies)poolMineG.GetComponent(typeof(PoolEnemies))).enemyPrefabName = ("StarMineG");
		((PoolEnemies)poolMineG.GetComponent(typeof(PoolEnemies))).poolSize = 16;

		poolDualCannon7 = Instantiate(Resources.Load(enemy+"PoolEnemies"), new Vector3(0,400,100), Quaternion.identity) as GameObject;
		((PoolEnemies)poolDualCannon7.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "DualCannon7";
		((PoolEnemies)poolDualCannon7.GetComponent(typeof(PoolEnemies))).poolSize = 6;
	
		Component[] coms = null;
		GameObject go = null;
		poolTransport = new ArrayList();
		// Three passes add green, red and blue in turn, so the list holds nine transports in that
		// colour order, and Transport takes them three at a time.
		for(int n=0;n<3;n++){
			Transform pool;
			pool = GameObject.Find("_Pool").transform;	
			go = Instantiate(Resources.Load(enemy+"TransportGreen"), new Vector3(0,400,100), Quaternion.Euler(0,-180,0)) as GameObject;
			poolTransport.Add(go.gameObject);
			go.transform.parent = pool;
			coms = go.GetComponentsInChildren(typeof(EnemyData));
			// Every EnemyData inside the transport gets the shared quest counter before the object
			// is deactivated.
			foreach (EnemyData enemyData in coms) enemyData.questCounter = questCounter;	
			go.SetActiveRecursively(false);
			go = Instantiate(Resources.Load(enemy+"TransportRed"), new Vector3(0,400,100), Quaternion.Euler(0,-180,0)) as GameObject;
			poolTransport.Add(go.gameObject);
			go.transform.parent = pool;
			coms = go.GetComponentsInChildren(typeof(EnemyData));
			foreach (EnemyData enemyData in coms) enemyData.questCounter = questCounter;	
			go.SetActiveRecursively(false);
			go = Instantiate(Resources.Load(enemy+"TransportBlue"), new Vector3(0,400,100), Quaternion.Euler(0,-180,0)) as GameObject;
			poolTransport.Add(go.gameObject);
			go.transform.parent = pool;
			coms = go.GetComponentsInChildren(typeof(EnemyData));
			foreach (EnemyData enemyData in coms) enemyData.questCounter = questCounter;	
			go.SetActiveRecursively(false);
		}

		// The boss is built and wired to the three mine pools and the scene's stage 7 laser pool
		// now, then kept inactive until its schedule entry.
		poolBoss = (GameObject)Instantiate(boss7MineLauncher, new Vector3(0,5,120), Quaternion.Euler(0,180,0));
		((AIBossMineLauncher)poolBoss.GetComponent(typeof(AIBossMineLauncher))).poolMineRed = (PoolEnemies)poolMineR.GetComponent(typeof(PoolEnemies));
		((AIBossMineLauncher)poolBoss.GetComponent(typeof(AIBossMineLauncher))).poolMineBlue = (PoolEnemies)poolMineB.GetComponent(typeof(PoolEnemies));
		((AIBossMineLauncher)poolBoss.GetComponent(typeof(AIBossMineLauncher))).poolMineGreen = (PoolEnemies)poolMineG.GetComponent(typeof(PoolEnemies));
		((AIBossMineLauncher)poolBoss.GetComponent(typeof(AIBossMineLauncher))).poolLaser = (PoolObjects)GameObject.Find("_PoolStage7Laser").GetComponent(typeof(PoolObjects));
		poolBoss.gameObject.SetActiveRecursively(false);
	
		for(int n=0;n<barriers.Length;n++){	
			string barrierName = null;
			// Each prefab slot is replaced by its scene instance, so Barrier activates the copies,
			// not the prefabs.
			barriers[n] = Instantiate(barriers[n],new Vector3(0,0,92), Quaternion.identity) as GameObject;
			barrierName = barriers[n].gameObject.name;
			// Clones of BarrierH1 and BarrierH2 both get the same name, BarrierH.
			if(barrierName=="BarrierH1(Clone)" || barrierName=="BarrierH2(Clone)") barriers[n].gameObject.name = "BarrierH" ;
			barriers[n].gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void Update(){
		clock += Time.deltaTime;
		// At most one entry fires per frame. If several are overdue, for example after SetClock
		// jumps ahead, they fire on successive frames.
		if(clock >= milestone && i<=enemyList.Length-1){ 
			MyEnemies7 enemyToSpawn=enemyList[i].enemy;
			if (enemyToSpawn==(MyEnemies7.Barrier)) Barrier(enemyList[i].coord);			
			else if (enemyToSpawn==MyEnemies7.Boss7MineLauncher) Boss7MineLauncher(enemyList[i].coord);
			else if (enemyToSpawn==MyEnemies7.Ramp) StartCoroutine(Ramp(enemyList[i].coord));
			else if (enemyToSpawn==MyEnemies7.Mine) Mine(enemyList[i].coord);
			else if (enemyToSpawn==MyEnemies7.Transport) StartCoroutine(Transport(enemyList[i].coord));	
			else if (enemyToSpawn==MyEnemies7.DualCannon7) StartCoroutine(DualCannon7(enemyList[i].coord));
			else Debug.Log("Enemy Unknow");
			// The next milestone is added only while a later entry exists. After the last entry, i
			// passes the end and the guard above stops all spawning.
			if(i<enemyList.Length-1) milestone += enemyList[i+1].interval; 
			else Debug.Log("Factory Shut Down . . .");
			i++;
		}		
	}
	
	public virtual void Barrier(Vector3 myPos){
		// x selects a barrier index and is clamped into range. With three barriers, -1 becomes 0,
		// 5 becomes 2, and 1.7 truncates to 1.
		if(myPos.x<0) myPos.x=0; else if(myPos.x>barriers.Length-1) myPos.x=barriers.Length-1;
		barrierCounter = (int)myPos.x;
		barriers[barrierCounter].gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Spawns three ramps four seconds apart at x 0, z 120 and the given height: red going left,
	/// blue going right, then green going left.
	/// </summary>
	public virtual IEnumerator Ramp(Vector3 myPos){
		GameObject go = null;
		AIRamp aiRamp = null;
		
		go = ((PoolEnemies)poolRamp.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(0, myPos.y, 120), Quaternion.identity);
		aiRamp = (AIRamp)go.GetComponent(typeof(AIRamp));
		aiRamp.myPrefab = "BoxRed";
		aiRamp.toLeft = true;
		aiRamp.rate = 4;
		yield return new WaitForSeconds (4);
		
		go = ((PoolEnemies)poolRamp.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(0, myPos.y, 120), Quaternion.identity);
		aiRamp = (AIRamp)go.GetComponent(typeof(AIRamp));
		aiRamp.myPrefab = "BoxBlue";
		aiRamp.toLeft = false;
		aiRamp.rate = 4;
		yield return new WaitForSeconds (4);
		
		go = ((PoolEnemies)poolRamp.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(0, myPos.y, 120), Quaternion.identity);
		aiRamp = (AIRamp)go.GetComponent(typeof(AIRamp));
		aiRamp.myPrefab = "BoxGreen";
		aiRamp.toLeft = true;
		aiRamp.rate = 4;
	}
	
	/// <summary>
	/// Only the green pool is used here. The red and blue pools serve the boss.
	/// </summary>
	public virtual void Mine(Vector3 myPos){
		((PoolEnemies)poolMineG.GetComponent(typeof(PoolEnemies))).MakeEnemy(myPos, Quaternion.identity);
	}
	
	/// <summary>
	/// Two cannons 15 units left and right of the given x, one second apart, each set to drop
	/// ChargeCrystal3.
	/// </summary>
	public virtual IEnumerator DualCannon7(Vector3 myPos){	
		GameObject go = null;
		
		go = ((PoolEnemies)poolDualCannon7.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(myPos.x-15,myPos.y,myPos.z), Quaternion.Euler(0,-180,0));
		((EnemyData)go.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal3";	
		yield return new WaitForSeconds (1);
		go = ((PoolEnemies)poolDualCannon7.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(myPos.x+15,myPos.y,myPos.z), Quaternion.Euler(0,-180,0));
		((EnemyData)go.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal3";	
	}
	
	/// <summary>
	/// Activates the next three pooled transports three seconds apart at x -10, 10 and -5. On the
	/// first call these are the green, red and blue ones.
	/// </summary>
	public virtual IEnumerator Transport(Vector3 myPos){
		GameObject go = null;
		
		go = (GameObject)poolTransport[transportNum];
		go.SetActiveRecursively(true);
		go.transform.position = new Vector3(-10,4,91);
		transportNum++;

		yield return new WaitForSeconds (3);

		go = (GameObject)poolTransport[transportNum];
		go.SetActiveRecursively(true);
		go.transform.position = new Vector3(10,4,91);
		transportNum++;
		
		yield return new WaitForSeconds (3);
		go = (GameObject)poolTransport[transportNum];
		go.SetActiveRecursively(true);
		go.transform.position = new Vector3(-5,4,91);
		transportNum++;
	}
	
	/// <summary>
	/// The position argument is unused. The boss keeps the spot it was built at in Start.
	/// </summary>
	public virtual void Boss7MineLauncher(Vector3 myPos){
		StartCoroutine(BossMusic());
		poolBoss.gameObject.SetActiveRecursively(true);
		questCounter.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Lowers the camera audio by 0.1 every 0.1 seconds, so full volume fades in about one second,
	/// then plays bossMusic at full volume.
	/// </summary>
	public virtual IEnumerator BossMusic (){		
		AudioSource mainAudio = null;		
		mainAudio = (AudioSource)GameObject.Find("Cenario/Main Camera").GetComponent(typeof(AudioSource));
		if(mainAudio){
			while (mainAudio.volume > 0) {	
				mainAudio.volume -= 0.1f;
				yield return new WaitForSeconds (0.1f);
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
	/// Negative values are raised to 0. Moving the clock leaves milestone and i unchanged, so
	/// jumping forward releases pending entries and moving back delays them.
	/// </summary>
	public virtual void SetClock(float f) {
		if(f<0) f=0;
		clock = f;		
	}
}
