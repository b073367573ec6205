/*
 * Drives a stage's scripted spawns from a timeline: Start builds mine pools, creates nine bosses
 * and the barrier copies, all inactive, then starts ConfigMe. ConfigMe waits two seconds and sets
 * the clock to 10. Update compares the clock with a running milestone and fires at most one
 * enemyList entry per frame, through Barrier or Boss. Those methods only switch on objects that
 * Start already created and deactivated, so Start must run before any entry fires.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One timeline entry: interval is the gap after the previous entry's milestone, enemy picks the
/// action, and coord.x is read as a barrier index for Barrier entries.
/// </summary>
[System.Serializable]
public class EnemySpawn9 {
    public float interval;
    public MyEnemies9 enemy;
    public Vector3 coord;
}

[System.Serializable]
public class EnemyFactoryStage9 : MonoBehaviour {

/// <summary>
/// Filled with prefabs in the inspector; Start overwrites each slot with its instantiated,
/// deactivated copy, so Barrier later switches on scene objects, not prefabs.
/// </summary>
public GameObject[] barriers;
public EnemySpawn9[] enemyList;
/// <summary>
/// Holds the nine bosses in the order Start adds them; Boss reads index level-1, so the order of
/// the Add calls defines which level shows which boss.
/// </summary>
public ArrayList poolBoss;
public Texture2D rockTex1;
public Texture2D rockTex2;

private GameObject poolMineR;
private GameObject poolMineG;
private GameObject poolMineB;

private GameObject poolRockSoft;
private GameObject poolRockHard;
private GameObject poolRockRad;

/// <summary>
/// Stage time compared against milestone; in this class only SetClock writes it.
/// </summary>
private float clock;
private string enemy;
/// <summary>
/// Index of the next enemyList entry; once it equals enemyList.Length the timeline is finished and
/// Update does nothing more.
/// </summary>
private int i;
/// <summary>
/// Cumulative sum of intervals up to entry i, e.g. intervals 5 and 3 give milestones 5 and then 8.
/// </summary>
private float milestone;
private QuestCounter questCounter;
private int barrierCounter;

public void Start(){
	questCounter = GameObject.Find("QuestCounter").GetComponent(typeof(QuestCounter)) as QuestCounter;
	barrierCounter = 0;
	enemy= "_Enemies/";
	clock = 0;
	i = 0;
	// enemyList needs at least one entry, otherwise this read throws during Start.
	milestone = enemyList[i].interval;
	
	//inicializando pool geral de todos os inimigos    
	poolMineR = Instantiate(Resources.Load(enemy+"PoolEnemies"), new Vector3(0,400,100), Quaternion.identity) as GameObject;	
	(poolMineR.GetComponent(typeof(PoolEnemies)) as PoolEnemies).enemyPrefabName = "StarMineR";	
	(poolMineR.GetComponent(typeof(PoolEnemies)) as PoolEnemies).poolSize= 16;    
	
	// The three mine pools are only kept so they can be handed to the mine-launcher boss below.
	poolMineB = Instantiate(Resources.Load(enemy+"PoolEnemies"), new Vector3(0,400,100), Quaternion.identity) as GameObject;	
	(poolMineB.GetComponent(typeof(PoolEnemies)) as PoolEnemies).enemyPrefabName = "StarMineB";	
	(poolMineB.GetComponent(typeof(PoolEnemies)) as PoolEnemies).poolSize= 20;
	
	poolMineG = Instantiate(Resources.Load(enemy+"PoolEnemies"), new Vector3(0,400,100), Quaternion.identity) as GameObject;	
	(poolMineG.GetComponent(typeof(PoolEnemies)) as PoolEnemies).enemyPrefabName = "StarMineG";	
	(poolMineG.GetComponent(typeof(PoolEnemies)) as PoolEnemies).poolSize= 16;    	
	
	GameObject myBoss = null;
	
	poolBoss = new ArrayList();
	// Each boss is created once at its own position and rotation, given a drop name, deactivated
	// and stored, so Boss only has to reactivate it.
	myBoss = (GameObject)Instantiate(Resources.Load(enemy+"BossShadowCruiser"), new Vector3(0,4,120), Quaternion.identity);
	(myBoss.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystalS9";
	myBoss.gameObject.SetActiveRecursively(false);
	poolBoss.Add(myBoss.gameObject);
		
	
	myBoss = (GameObject)Instantiate(Resources.Load(enemy+"Boss2ShadowBomber"), new Vector3(0,5,120), Quaternion.Euler(270,180,0));
	(myBoss.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystalS9";
	myBoss.gameObject.SetActiveRecursively(false);
	poolBoss.Add(myBoss.gameObject);
	
	myBoss = (GameObject)Instantiate(Resources.Load(enemy+"Boss3LaserDisc"), new Vector3(0,0,120), Quaternion.Euler(270,0,0));
	(myBoss.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystalS9";
	myBoss.gameObject.SetActiveRecursively(false);
	poolBoss.Add(myBoss.gameObject);
	
	
	myBoss = (GameObject)Instantiate(Resources.Load(enemy+"Boss4DefenseWall"), new Vector3(0,5,180), Quaternion.Euler(0,180,0));
	(myBoss.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystalS9";
	myBoss.gameObject.SetActiveRecursively(false);
	poolBoss.Add( myBoss.gameObject );
			
	
	myBoss = (GameObject)Instantiate(Resources.Load(enemy+"Boss5ShadowHunter"), new Vector3(0,5,100), Quaternion.Euler(270,180,0));
	(myBoss.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystalS9";
	myBoss.gameObject.SetActiveRecursively(false);
	poolBoss.Add(myBoss.gameObject);
			
	
	myBoss = (GameObject)Instantiate(Resources.Load(enemy+"Boss6AsteroidDrill"), new Vector3(0,3,100), Quaternion.identity);
	(myBoss.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystalS9";
	myBoss.gameObject.SetActiveRecursively(false);
	poolBoss.Add( myBoss.gameObject );
			
	
	// The mine-launcher boss gets the three mine pools plus a laser pool looked up by name, so an
	// object named "_PoolStage7Laser" must exist in the scene when Start runs.
	myBoss = (GameObject)Instantiate(Resources.Load(enemy+"Boss7MineLauncher"), new Vector3(0,5,120), Quaternion.Euler(0,180,0));
	(myBoss.GetComponent(typeof(AIBossMineLauncher)) as AIBossMineLauncher).poolMineRed = (poolMineR.GetComponent(typeof(PoolEnemies)) as PoolEnemies);	
	(myBoss.GetComponent(typeof(AIBossMineLauncher)) as AIBossMineLauncher).poolMineBlue = (poolMineB.GetComponent(typeof(PoolEnemies)) as PoolEnemies);
	(myBoss.GetComponent(typeof(AIBossMineLauncher)) as AIBossMineLauncher).poolMineGreen = (poolMineG.GetComponent(typeof(PoolEnemies)) as PoolEnemies);
	(myBoss.GetComponent(typeof(AIBossMineLauncher)) as AIBossMineLauncher).poolLaser = (GameObject.Find("_PoolStage7Laser").GetComponent(typeof(PoolObjects)) as PoolObjects);	
	(myBoss.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystalS9";
	myBoss.gameObject.SetActiveRecursively(false);
	poolBoss.Add(myBoss.gameObject);
	

	myBoss = (GameObject)Instantiate(Resources.Load(enemy+"Boss8TriStar"), new Vector3(0,5,120), Quaternion.Euler(0,180,0));
	(myBoss.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystalS9";
	myBoss.gameObject.SetActiveRecursively(false);
	poolBoss.Add(myBoss.gameObject);
	

	myBoss = (GameObject)Instantiate(Resources.Load(enemy+"Boss9MetalClaw"), new Vector3(0,5,120), Quaternion.identity);
	(myBoss.GetComponent(typeof(EnemyData)) as EnemyData).drop = "ChargeCrystalBoss 9";
	myBoss.gameObject.SetActiveRecursively(false);
	poolBoss.Add(myBoss);
	
	
	
	// All barrier copies start at the same position and inactive; only entries of type Barrier
	// switch them on.
	for (int a = 0; a < barriers.Length;a++){
		barriers[a] = Instantiate(barriers[a], new Vector3(0,5,100.5f), Quaternion.identity) as GameObject;	    	    		    		
		barriers[a].gameObject.SetActiveRecursively(false);
	}
	
	StartCoroutine(ConfigMe());
}

public IEnumerator ConfigMe(){
    //esperando o aviso de pronto ser disparado pelo rotina do characterStatut
    yield return new WaitForSeconds(2);	
    // After the wait the clock jumps straight to 10, so every entry whose milestone is 10 or less
    // fires, one per frame.
    SetClock(10);        	
}

public void Update () {
	//ativacao de inimigos por cooredenadas na fase
	if ((clock >= milestone) && (i <= enemyList.Length-1)){   		
		MyEnemies9 myEnem = enemyList[i].enemy;
		
		     if (myEnem == MyEnemies9.Barrier) 			Barrier(enemyList[i].coord);
    	else if (myEnem == MyEnemies9.Boss1ShadowCruiser) 	Boss(enemyList[i].coord,1);
    	else if (myEnem == MyEnemies9.Boss2ShadowBomber) 	Boss(enemyList[i].coord,2);       
    	else if (myEnem == MyEnemies9.Boss3LaserDisc) 		Boss(enemyList[i].coord,3);
    	else if (myEnem == MyEnemies9.Boss4DefenseWall) 	Boss(enemyList[i].coord,4);
    	else if (myEnem == MyEnemies9.Boss5ShadowHunter)	Boss(enemyList[i].coord,5);
    	else if (myEnem == MyEnemies9.Boss6AsteroidDrill) 	Boss(enemyList[i].coord,6);
    	else if (myEnem == MyEnemies9.Boss7MineLauncher) 	Boss(enemyList[i].coord,7);
    	else if (myEnem == MyEnemies9.Boss8TriStar)			Boss(enemyList[i].coord,8);
    	else if (myEnem == MyEnemies9.Boss9MetalClaw) 		Boss(enemyList[i].coord,9);
        else Debug.Log("Enemy Unknow");		
    		
		// The next entry's interval is added only when one exists, so the index never goes past
		// the array.
		if (i < enemyList.Length-1) milestone += enemyList[i+1].interval;
		else Debug.Log("Factory Shut Down . . .");//qd chegar no dimensao acaba a fase . . .				
		i++;		
	}
	
	
}

public void Barrier(Vector3 myPos){	
	// The negated tests also send NaN to 0; the cast then truncates, e.g. x 2.7 picks barrier 2
	// and x 10 with 4 barriers is clamped to 3.
	if (!(myPos.x >= 0)) myPos.x = 0;
	else if (!(myPos.x <= barriers.Length - 1)) myPos.x = barriers.Length - 1;
	
	barrierCounter = (int)myPos.x;
	barriers[barrierCounter].gameObject.SetActiveRecursively(true);  
}

public void Boss(Vector3 myPos, int level){
	GameObject myBoss = null;
	// level must be 1 to 9, since ArrayList throws for an index outside the nine stored bosses;
	// myPos is not used here.
	myBoss = (GameObject)poolBoss[level-1];
	myBoss.gameObject.SetActiveRecursively(true);
	
	// Showing any boss also hides the whole quest counter object.
	questCounter.gameObject.SetActiveRecursively(false);	
}


public float GetClock() {
	return clock;
}



public void SetClock(float f){
	// Negative values and NaN both fail the test and become 0.
	if (!(f >= 0)) f = 0;
	clock = f;
}

}
