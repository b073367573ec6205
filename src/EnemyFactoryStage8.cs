/*
 * Runs stage 8's timed enemy script. Start builds one pool per enemy kind from a shared resource,
 * and creates the boss and barriers inactive. Update advances a clock and, each time it reaches
 * the next milestone, sends the current enemyList entry to the spawner for its kind. Most spawners
 * are coroutines that take enemies from their pool over time and set each one's drop and
 * questCounter. GetClock and SetClock let other code read or move the clock that drives this
 * schedule.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyFactoryStage8 : MonoBehaviour {

	public AudioClip bossMusic;
	public GameObject boss8TriStar;
	/// <summary>
	/// Start replaces each prefab in this array with its own inactive instance, and Barrier later
	/// activates them by index.
	/// </summary>
	public GameObject[] barriers;
	/// <summary>
	/// Entries fire in array order; each interval counts in seconds from when the previous entry
	/// fired, and the first counts from Start.
	/// </summary>
	public EnemySpawn8[] enemyList;
	GameObject poolMineR, poolMineG, poolMineB;
	GameObject poolShotDisc;
	GameObject poolShotTank;
	GameObject poolBomberTank;
	GameObject poolHeavyTank;
	GameObject poolLaserCutter;
	GameObject poolSideLaser;
	GameObject poolBoss;

	float clock;
	string enemy;
	/// <summary>
	/// Index of the next entry to fire; it reaches enemyList.Length after the last entry, which
	/// stops Update from dispatching anything more.
	/// </summary>
	int i;
	/// <summary>
	/// Cumulative firing time: with intervals 2, 5 and 3, entries fire at clock 2, 7 and 10.
	/// </summary>
	float milestone;
	
	QuestCounter questCounter;
	int barrierCounter;
		
	public void Start () {
		questCounter = (QuestCounter)GameObject.Find("QuestCounter").GetComponent(typeof(QuestCounter));
		
		barrierCounter = 0;
		enemy = "_Enemies/";
		clock = 0;
		i = 0;
		// Indexing entry 0 here means enemyList must hold at least one entry before Start runs.
		milestone = enemyList[i].interval;
		
		//////////////////////////////////////////////////////
		poolMineR = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 100), Quaternion.identity) as GameObject;
		((PoolEnemies)poolMineR.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "StarMineR";
		((PoolEnemies)poolMineR.GetComponent(typeof(PoolEnemies))).poolSize = 16;
		
		poolMineB = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 100), Quaternion.identity) as GameObject;
		((PoolEnemies)poolMineB.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "StarMineB";
		((PoolEnemies)poolMineB.GetComponent(typeof(PoolEnemies))).poolSize = 20;
		
		poolMineG = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 100), Quaternion.identity) as GameObject;
		((PoolEnemies)poolMineG.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "StarMineG";
		((PoolEnemies)poolMineG.GetComponent(typeof(PoolEnemies))).poolSize = 16;
		
		poolShotDisc = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
		((PoolEnemies)poolShotDisc.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "ShotDiscGreen";
		((PoolEnemies)poolShotDisc.GetComponent(typeof(PoolEnemies))).poolSize = 16;
		
		poolLaserCutter = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
		((PoolEnemies)poolLaserCutter.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "LaserCutter";
		((PoolEnemies)poolLaserCutter.GetComponent(typeof(PoolEnemies))).poolSize = 10;
		
		poolBomberTank = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
		((PoolEnemies)poolBomberTank.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "BomberTank";
		((PoolEnemies)poolBomberTank.GetComponent(typeof(PoolEnemies))).poolSize = 3;
		
		poolHeavyTank = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
		((PoolEnemies)poolHeavyTank.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "HeavyTank";
		((PoolEnemies)poolHeavyTank.GetComponent(typeof(PoolEnemies))).poolSize = 3;
		
		poolShotTank = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
		((PoolEnemies)poolShotTank.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "ShotTank";
		((PoolEnemies)poolShotTank.GetComponent(typeof(PoolEnemies))).poolSize = 6;
		
		poolSideLaser = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
		((PoolEnemies)poolSideLaser.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "SideLaser";
		((PoolEnemies)poolSideLaser.GetComponent(typeof(PoolEnemies))).poolSize = 10;
		
		// The boss is created once, turned 180 degrees about Y, and kept inactive until a
		// Boss8TriStar entry turns it on.
		poolBoss = Instantiate(boss8TriStar,new Vector3(0,5,120),Quaternion.Euler(0, 180, 0)) as GameObject;
		poolBoss.gameObject.SetActiveRecursively(false);
		
		for(int j = 0; j < barriers.Length; j++){
			// The array slot is overwritten with the instance, so later code works on scene
			// objects, not prefabs.
			barriers[j] = Instantiate(barriers[j],new Vector3(0, 5, 100.5f), Quaternion.identity) as GameObject;
			barriers[j].gameObject.SetActiveRecursively(false);
		}	
	}
	
	public void Update () {
		clock += Time.deltaTime;
		// At most one entry fires per frame, so entries whose milestones pass in the same frame
		// fire on consecutive frames.
		if(clock >= milestone && i <= enemyList.Length - 1){
			
			var enemyKind = enemyList[i].enemy;
			
			switch(enemyKind){
			case MyEnemies8.Barrier:
				Barrier(enemyList[i].coord);
				break;
			case MyEnemies8.Boss8TriStar:
				Boss8TriStar(enemyList[i].coord);
				break;
			case MyEnemies8.BomberTank:
				StartCoroutine(BomberTank(enemyList[i].coord));
				break;
			case MyEnemies8.SideLaser:
				StartCoroutine(SideLaser(enemyList[i].coord));
				break;			
			case MyEnemies8.LaserCutter:
				StartCoroutine(LaserCutter(enemyList[i].coord));
				break;
			case MyEnemies8.ShotDisc:
				StartCoroutine(ShotDisc(enemyList[i].coord));
				break;			
			case MyEnemies8.ShotTank:
				StartCoroutine(ShotTank(enemyList[i].coord));
				break;			
			case MyEnemies8.HeavyTank:
				StartCoroutine(HeavyTank(enemyList[i].coord));
				break;
			default:
				Debug.Log("Enemy Unknow");
				break;
			}
			// The next entry's interval is added only while one remains; after the last entry the
			// milestone stays put and i moves past the end.
			if(i < enemyList.Length -1) milestone += enemyList[i+1].interval; 
			else Debug.Log ("Factory Shut Down . . .");
			i++;
		}
	}

	public void Barrier(Vector3 myPos){
		// The x coordinate is used as a barrier index, not a position, and is clamped into range:
		// with three barriers, 7 becomes 2 and -1 becomes 0. NaN fails both tests and becomes 0,
		// and a fractional value such as 1.6 is truncated to 1 by the cast.
		if(!(myPos.x >= 0)) myPos.x = 0;
		else if (!(myPos.x <= barriers.Length - 1)) myPos.x = barriers.Length - 1;
		barrierCounter = (int)myPos.x;
		
		barriers[barrierCounter].gameObject.SetActiveRecursively(true);
	}

	public IEnumerator HeavyTank(Vector3 myPos){
		GameObject myShip = null;
		var j = 0;
		// Spawns three tanks at the same point, 18 seconds apart.
		while(j<3){
			myShip = ((PoolEnemies)poolHeavyTank.GetComponent(typeof(PoolEnemies))).MakeEnemy(myPos, Quaternion.identity);
	        ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "ChargeCrystalX";
	        ((EnemyData)myShip.GetComponent(typeof(EnemyData))).questCounter = questCounter;
			yield return new WaitForSeconds(18);
			j++;
		}
	}
	
	public IEnumerator ShotTank(Vector3 myPos){
		var j = 0;
		GameObject myShip = null;
		
		while(j < 5){
			// The given position is ignored: even passes spawn at x -36 facing +X, and odd passes
			// at x 36 turned 270 degrees, so passes 0, 2 and 4 come from the left and 1 and 3 from
			// the right.
			if (j%2 == 0) myShip = ((PoolEnemies)poolShotTank.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(-36, 5, 70), Quaternion.Euler(0, 90, 0));
			else myShip = ((PoolEnemies)poolShotTank.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(36, 5, 80), Quaternion.Euler(0, 270, 0));
			
			// Only the fifth tank drops PowerGreen; the other four drop ChargeCrystal3.
			if(j == 4) ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "PowerGreen";
			else ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal3";
			
	        ((EnemyData)myShip.GetComponent(typeof(EnemyData))).questCounter = questCounter;
			yield return new WaitForSeconds(6);
			j++;
		}
	}
	
	public IEnumerator ShotDisc(Vector3 myPos){
		var j = 0;
		GameObject myShip = null;
		Quaternion rotation;
		
		// Seven discs come out 0.8 seconds apart at the given point; even ones are turned 45
		// degrees, and only the last, at j 6, drops PowerGreen.
		while(j < 7){
			if (j%2 == 0) rotation = Quaternion.Euler(0, 45, 0);
			else rotation = Quaternion.identity;
			myShip = ((PoolEnemies)poolShotDisc.GetComponent(typeof(PoolEnemies))).MakeEnemy(myPos, rotation);
			if(j == 6) ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "PowerGreen";
			else ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal";
			
	        ((EnemyData)myShip.GetComponent(typeof(EnemyData))).questCounter = questCounter;
			yield return new WaitForSeconds(.8f);
			j++;
		}
	}

	public IEnumerator LaserCutter(Vector3 myPos){
		var j = 0;
		GameObject myShip = null;
		
		while(j < 11){
			// The parameter is overwritten on every pass, so the coordinate from enemyList has no
			// effect here; cutters alternate between x -15 and x 15.
			if (j%2 == 0) myPos = new Vector3(-15, 5, 90.5f);
			else myPos = new Vector3(15, 5, 90.5f);
			
			myShip = ((PoolEnemies)poolLaserCutter.GetComponent(typeof(PoolEnemies))).MakeEnemy(myPos, Quaternion.identity);
			
			((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal3B";
			
			// Each cutter's rotateY is mirrored to match its side, 90 on the left and -90 on the
			// right.
			if (j%2 == 0) ((RotateInTime)myShip.GetComponent(typeof(RotateInTime))).rotateY = 90;
			else ((RotateInTime)myShip.GetComponent(typeof(RotateInTime))).rotateY = -90;
			
	        ((EnemyData)myShip.GetComponent(typeof(EnemyData))).questCounter = questCounter;
			yield return new WaitForSeconds(3);
			j++;
		}
	}
	
	public IEnumerator SideLaser(Vector3 myPos){
		var j = 0;
		// Eleven steps run 3 seconds apart; even steps are the numbered stages with three to five
		// lasers, and odd steps spawn only the pair at x ±12. Each laser runs in its own MakeSL
		// coroutine, so the lasers in one step appear together.
		while(j < 11){
		
			//STAGE 1
			if (j == 0){
				StartCoroutine(MakeSL(-12));
				StartCoroutine(MakeSL(12));
				StartCoroutine(MakeSL(-22));
				StartCoroutine(MakeSL(22));
				yield return new WaitForSeconds(3);
			}			
			//STAGE 2
			else if (j == 2){
				StartCoroutine(MakeSL(-12));
				StartCoroutine(MakeSL(12));
				StartCoroutine(MakeSL(-22));
				StartCoroutine(MakeSL(22));
				StartCoroutine(MakeSL(0));
				yield return new WaitForSeconds(3);
			}
			//STAGE 3
			else if (j == 4){
				StartCoroutine(MakeSL(-12));
				StartCoroutine(MakeSL(12));
				StartCoroutine(MakeSL(0));
				yield return new WaitForSeconds(3);
			}
			//STAGE 4
			else if (j == 6){
				StartCoroutine(MakeSL(-12));
				StartCoroutine(MakeSL(12));
				StartCoroutine(MakeSL(-22));
				StartCoroutine(MakeSL(22));
				yield return new WaitForSeconds(3);
			}
			//STAGE 5
			else if (j == 8){
				StartCoroutine(MakeSL(-22));
				StartCoroutine(MakeSL(22));
				StartCoroutine(MakeSL(0));
				yield return new WaitForSeconds(3);
			}
			//STAGE 6
			else if (j == 10){
				StartCoroutine(MakeSL(-12));
				StartCoroutine(MakeSL(12));
				StartCoroutine(MakeSL(-22));
				StartCoroutine(MakeSL(22));
				StartCoroutine(MakeSL(0));
				yield return new WaitForSeconds(3);
			}
			else{
				StartCoroutine(MakeSL(-12));
				StartCoroutine(MakeSL(12));
				yield return new WaitForSeconds(3);
			}
			j++;
		}
	}

	public IEnumerator MakeSL(float xPos){
		GameObject myShip = null;
			
		// Each laser first appears at y 185, high above the play height.
		myShip = ((PoolEnemies)poolSideLaser.GetComponent(typeof(PoolEnemies))).MakeEnemy(new Vector3(xPos, 185, 100), Quaternion.identity);
		((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal B";
		yield return new WaitForSeconds(.25f);
		// After a quarter second the laser is lowered by 180 to y 5; transform.position returns a
		// Vector3 struct, so the copy is changed and then assigned back.
		Vector3 pos = myShip.transform.position; pos.y -= 180; myShip.transform.position = pos;
	}
	
	/// <summary>
	/// Three bombers spawn at the same point 12 seconds apart, laying red, green and then blue
	/// mines, and all three drop PowerRed.
	/// </summary>
	public IEnumerator BomberTank(Vector3 myPos){
		GameObject myShip = null;
			
		myShip = ((PoolEnemies)poolBomberTank.GetComponent(typeof(PoolEnemies))).MakeEnemy(myPos, Quaternion.identity);
        ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "PowerRed";
        ((AIBomberTank)myShip.GetComponent(typeof(AIBomberTank))).mineType = "red";
        
        ((EnemyData)myShip.GetComponent(typeof(EnemyData))).questCounter = questCounter;
		yield return new WaitForSeconds(12);
		myShip = ((PoolEnemies)poolBomberTank.GetComponent(typeof(PoolEnemies))).MakeEnemy(myPos, Quaternion.identity);
        ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "PowerRed";
        ((AIBomberTank)myShip.GetComponent(typeof(AIBomberTank))).mineType = "green";
        
        ((EnemyData)myShip.GetComponent(typeof(EnemyData))).questCounter = questCounter;
        
		yield return new WaitForSeconds(12);
		myShip = ((PoolEnemies)poolBomberTank.GetComponent(typeof(PoolEnemies))).MakeEnemy(myPos, Quaternion.identity);
        ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "PowerRed";
        ((AIBomberTank)myShip.GetComponent(typeof(AIBomberTank))).mineType = "blue";
        
        ((EnemyData)myShip.GetComponent(typeof(EnemyData))).questCounter = questCounter;
	}
	
	public void Boss8TriStar(Vector3 myPos){
		// Starts the music fade, shows the boss, and turns off the quest counter's object for the
		// fight.
		StartCoroutine(BossMusic());
		poolBoss.gameObject.SetActiveRecursively(true);
		questCounter.gameObject.SetActiveRecursively(false);
	}
	
	public IEnumerator BossMusic() {
		AudioSource mainAudio = null;
		mainAudio = (AudioSource)GameObject.Find("Cenario/Main Camera").GetComponent(typeof(AudioSource));
		
		if(mainAudio){
			// Volume drops by 0.1 every 0.1 seconds, so fading from full takes about a second.
			// AudioSource clamps volume at 0, which ends the loop; the clip is then swapped and
			// played at full volume.
			while (mainAudio.volume > 0) {
				mainAudio.volume = mainAudio.volume - 0.1f;
				yield return new WaitForSeconds(0.1f); 
			}
			mainAudio.clip = bossMusic;
			mainAudio.volume = 1;
			mainAudio.Play();
		}
	}
	
	public float GetClock() { return clock; }
	
	public void SetClock(float f){
		// Negative values and NaN become 0. Moving the clock leaves milestone and i unchanged:
		// going back delays the next entry, and jumping ahead makes the skipped entries fire one
		// per frame.
		if(!(f >= 0))
			f = 0;
        clock = f;
	}
}
