/*
 * Runs a stage's timed spawn schedule. Start builds pooled spawners for four enemy kinds, plus an
 * inactive boss and three inactive barriers. Update adds frame time to a clock, and whenever the
 * clock reaches the running milestone it dispatches the current enemyList entry by kind and adds
 * the next entry's interval to the milestone. The spawn coroutines pull ships from the pools and
 * set their drops, while the boss entry shows the boss and fades in bossMusic. Start must run
 * before Update, because the milestone is seeded from the first entry.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyFactoryStage3 : MonoBehaviour {	
    public AudioClip bossMusic;
    public GameObject boss3LaserDisc;
    public GameObject[] barriers;
	
	/// <summary>
	/// Entries are read in order, and each interval counts from when the previous entry fired, so
	/// intervals 2 and 3 fire entries at 2 s and 5 s.
	/// </summary>
	public EnemySpawn3[] enemyList;
	float clock;
	string enemy;
	int i;
	float milestone;
	
	GameObject poolWingShooter;	
	GameObject poolLaserFighter;
	GameObject poolVLaser;	
	GameObject poolGyroShooter;	
	GameObject poolBoss;	
	
	QuestCounter questCounter ;

	int barrierCounter;
	
	// Use this for initialization
	public virtual void  Start (){
		questCounter = (QuestCounter)GameObject.Find("QuestCounter").GetComponent(typeof(QuestCounter));

		barrierCounter = 0;

		enemy = "_Enemies/";
		clock = 0;
		i = 0;
		// enemyList needs at least one entry, because index 0 is read here.
		milestone = enemyList[i].interval;
		
		// Each pool is given a prefab name and a size before any spawn coroutine calls MakeEnemy
		// on it.
		poolWingShooter = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0),Quaternion.identity) as GameObject;
		((PoolEnemies)poolWingShooter.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "WingShooter";
		((PoolEnemies)poolWingShooter.GetComponent(typeof(PoolEnemies))).poolSize = 10;
		
		poolLaserFighter = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0),Quaternion.identity) as GameObject;
		((PoolEnemies)poolLaserFighter.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "LaserFighter";
		((PoolEnemies)poolLaserFighter.GetComponent(typeof(PoolEnemies))).poolSize = 4;
		
		poolVLaser = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0),Quaternion.identity) as GameObject;
		((PoolEnemies)poolVLaser.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "VLaser";
		((PoolEnemies)poolVLaser.GetComponent(typeof(PoolEnemies))).poolSize = 5;
		
		poolGyroShooter = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0),Quaternion.identity) as GameObject;
		((PoolEnemies)poolGyroShooter.GetComponent(typeof(PoolEnemies))).enemyPrefabName = "GyroShooter";
		((PoolEnemies)poolGyroShooter.GetComponent(typeof(PoolEnemies))).poolSize = 5;
								
		poolBoss = (GameObject)Instantiate(boss3LaserDisc, new Vector3( 0,  0, 110), Quaternion.Euler(270,0,0));			
		poolBoss.gameObject.SetActiveRecursively(false);		
	
		// Each barrier prefab reference is replaced by its scene instance, so barriers needs at
		// least three slots and later code works on the instances.
		for(int a = 0 ; a < 3 ; a++)
		{		
			barriers[a] = Instantiate(barriers[a], new Vector3( 0,  0, 135), Quaternion.identity) as GameObject;			
			barriers[a].gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void  Update (){

		clock += Time.deltaTime;
		
		// At most one entry fires per frame, so zero-interval entries fire on consecutive frames;
		// once i passes the last index, nothing more is dispatched.
		if (clock >= milestone)
			if(i <= enemyList.Length - 1){				
				if(enemyList[i].enemy == MyEnemies3.WingShooter)StartCoroutine(WingShooter(enemyList[i].coord));
				else if (enemyList[i].enemy == MyEnemies3.LaserFighter)StartCoroutine(LaserFighter(enemyList[i].coord));				
 				else if (enemyList[i].enemy == MyEnemies3.VLaser)StartCoroutine(VLaser(enemyList[i].coord));				
				else if (enemyList[i].enemy == MyEnemies3.GyroShooter)StartCoroutine(GyroShooter(enemyList[i].coord));				
				else if (enemyList[i].enemy == MyEnemies3.Barrier)Barrier(enemyList[i].coord);				
				else if (enemyList[i].enemy == MyEnemies3.Boss3LaserDisc)Boss3LaserDisc(enemyList[i].coord);
				else Debug.Log("Enemy Unknow");
				
				if(i < enemyList.Length-1)
					milestone += enemyList[(i+1)].interval;
				else Debug.Log("Factory Shut Down . . .");
				
				i++;
			}
	}

	/// <summary>
	/// Spawns nine ships 0.8 s apart, at x = 20 on even counts and -20 on odd; the ninth drops
	/// PowerGreen. myPos is a struct copy, so the schedule's coord is unchanged.
	/// </summary>
	public virtual IEnumerator WingShooter (Vector3 myPos){
		
		int j = 0;	
		GameObject myShip = null;		
        while (j < 9){ 
			if(j%2 == 0)myPos.x = 20;
			else myPos.x = -20;				
			myShip = ((PoolEnemies)poolWingShooter.GetComponent(typeof(PoolEnemies))).MakeEnemy(myPos, Quaternion.Euler(0,-180,0));
			if(j == 8) ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "PowerGreen";
			else ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal";						
            yield return new WaitForSeconds(.8f);
            j++;
        }
	}
	
	/// <summary>
	/// Spawns three ships 0.5 s apart, stepping 30 units right each time, so coord x = -30 gives
	/// -30, 0 and 30. Half a second after each spawn, that ship is moved 86 units down in y.
	/// </summary>
	public virtual IEnumerator LaserFighter (Vector3 myPos){
		int j = 0;
		Vector3 enemyPos;
		GameObject myShip = null;		
		
		enemyPos = myPos;
        while (j < 3){            
			myShip = ((PoolEnemies)poolLaserFighter.GetComponent(typeof(PoolEnemies))).MakeEnemy(enemyPos, Quaternion.Euler(270,0,0));
			((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal3";			
			((PulsePosition)myShip.GetComponent(typeof(PulsePosition))).SetPos( enemyPos );
            yield return new WaitForSeconds(.5f);
			Vector3 shipPos = myShip.transform.position;
			shipPos.y = shipPos.y -86;
			myShip.transform.position = shipPos;
			enemyPos += Vector3.right * 30;
            j++;
        }
	}
	
	/// <summary>
	/// Spawns four ships at the same point, one every 2 s, and each is moved 86 units down in y
	/// after 0.5 s; the fourth drops PowerBlue.
	/// </summary>
	public virtual IEnumerator VLaser (Vector3 myPos){
		int j = 0;
		Vector3 enemyPos;
		GameObject myShip = null;		
		
		enemyPos = myPos;
        while (j < 4){            
			myShip = ((PoolEnemies)poolVLaser.GetComponent(typeof(PoolEnemies))).MakeEnemy(enemyPos, Quaternion.identity);
			if(j == 3) ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "PowerBlue";
			else ((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal B";			
            yield return new WaitForSeconds(.5f);
			Vector3 shipPos = myShip.transform.position;
			shipPos.y = shipPos.y -86;
			myShip.transform.position = shipPos;
			yield return new WaitForSeconds(1.5f);
            j++;
        }
	}
	
	public virtual IEnumerator GyroShooter (Vector3 myPos){
		int j = 0;
		Vector3 enemyPos;
		GameObject myShip = null;		
		
		enemyPos = myPos;
        while (j < 3){            
			myShip = ((PoolEnemies)poolGyroShooter.GetComponent(typeof(PoolEnemies))).MakeEnemy(enemyPos, Quaternion.identity);
			((EnemyData)myShip.GetComponent(typeof(EnemyData))).drop = "ChargeCrystal";						
			// Only a coord exactly at x = 32 or -32 sets an inward x speed; any other x leaves
			// EnemyMove's speed as it was.
			if(myPos.x == 32)((EnemyMove)myShip.GetComponent(typeof(EnemyMove))).SetXspeed(-30);
			if(myPos.x == -32)((EnemyMove)myShip.GetComponent(typeof(EnemyMove))).SetXspeed(30);
            yield return new WaitForSeconds(1);
			enemyPos += Vector3.forward * 10;
            j++;
        }
	}
	
	/// <summary>
	/// x is clamped to 0..2 and then truncated, so 1.7 selects barrier 1 and -5 selects barrier 0.
	/// </summary>
	public virtual void Barrier(Vector3 myPos)
	{
		if(myPos.x < 0)myPos.x = 0;
		else if(myPos.x > 2)myPos.x = 2;
		barrierCounter = (int)myPos.x;
		barriers[barrierCounter].gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// The boss was created inactive in Start; this places it at coord, hides the quest counter and
	/// starts the music fade.
	/// </summary>
	public virtual void Boss3LaserDisc(Vector3 myPos)
	{
		StartCoroutine( BossMusic() );		
		poolBoss.gameObject.SetActiveRecursively(true);		
		poolBoss.gameObject.transform.position = myPos;
		questCounter.gameObject.SetActiveRecursively(false);
	}
	
	public virtual IEnumerator BossMusic()
	{
		AudioSource mainAudio = null;
	   	mainAudio = (AudioSource)GameObject.Find("Cenario/Main Camera").GetComponent(typeof(AudioSource));

		// Unity's bool conversion skips the swap when the camera has no AudioSource. From volume
		// 1, the 0.1-per-0.1 s fade takes about a second, then bossMusic plays at full volume.
		if(mainAudio){
			while(mainAudio.volume > 0){
				mainAudio.volume -= .1f;				
				yield return new WaitForSeconds(.1f);
			}			
			mainAudio.clip = bossMusic;
			mainAudio.volume = 1;			
			mainAudio.Play();	
		}
	}
	
	/// <summary>
	/// Returns the seconds that Update has accumulated since Start.
	/// </summary>
	public virtual float GetClock()
	{
		return clock;
	}	
}
