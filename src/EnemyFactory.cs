/*
 * Runs a timed enemy wave script. Start builds one PoolEnemies object for each pooled enemy type
 * and a hidden boss. Update then walks enemyList in order and fires each entry once the running
 * clock reaches that entry's cumulative time. The entry's type selects a spawner: pooled types run
 * as coroutines that release ships one by one with set drops, ShockChain and MeteorField
 * instantiate a prefab at once, and Boss reveals the boss and fades in its music. Start and Update
 * share i and milestone as the wave cursor.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyFactory : MonoBehaviour {
	private float clock;
	public AudioClip bossMusic;
	
	private string enemy;
	public EnemySpawn[] enemyList;

	/// <summary>
	/// Index of the next enemyList entry to fire; once it reaches enemyList.Length, Update stops
	/// spawning.
	/// </summary>
	private int i;
	/// <summary>
	/// Clock time at which entry i fires; intervals are summed, so each one counts from the
	/// previous entry, e.g. intervals 2 and 3 fire at 2 s and 5 s.
	/// </summary>
	private float milestone;
	
	// Pool de Inimigos
	private GameObject poolDarkNeedle;
	private GameObject poolCrossShip;
	private GameObject poolBomberShip;
	private GameObject poolDualCannon;
	private GameObject poolMetalStar;

	private GameObject poolBoss;
	private QuestCounter questCounter;

	public void Start() {
		questCounter = GameObject.Find("QuestCounter").GetComponent<QuestCounter>();
		enemy = "_Enemies/";
		clock = 0;
		i = 0;
		// Reads entry 0, so enemyList must hold at least one entry.
		milestone = enemyList[i].interval;
		
		poolDarkNeedle = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
		poolDarkNeedle.GetComponent<PoolEnemies>().enemyPrefabName = "DarkNeedle";
		poolDarkNeedle.GetComponent<PoolEnemies>().poolSize = 16;

		poolCrossShip = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
		poolCrossShip.GetComponent<PoolEnemies>().enemyPrefabName = "CrossShip";
		poolCrossShip.GetComponent<PoolEnemies>().poolSize = 16;
		
		poolBomberShip = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
		poolBomberShip.GetComponent<PoolEnemies>().enemyPrefabName = "BomberShip";
		poolBomberShip.GetComponent<PoolEnemies>().poolSize = 6;

		poolDualCannon = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
		poolDualCannon.GetComponent<PoolEnemies>().enemyPrefabName = "DualCannon";
		poolDualCannon.GetComponent<PoolEnemies>().poolSize = 4;
		
		poolMetalStar = Instantiate(Resources.Load(enemy + "PoolEnemies"), new Vector3(0, 400, 0), Quaternion.identity) as GameObject;
		poolMetalStar.GetComponent<PoolEnemies>().enemyPrefabName = "MetalStar";
		poolMetalStar.GetComponent<PoolEnemies>().poolSize = 18;
		
		
		// The boss is created once here and kept inactive until a Boss entry calls boss.
		poolBoss = (GameObject)Instantiate(Resources.Load(enemy + "BossShadowCruiser"), new Vector3(-5, 4, 110), Quaternion.identity);
		poolBoss.gameObject.SetActiveRecursively(false);
	}
	
	public void Update() {
		
		clock = clock + Time.deltaTime;
		
		// At most one entry fires per frame, even if the clock has already passed several
		// milestones.
		if(clock >= milestone && i <= enemyList.Length - 1) {
			MyEnemies whichEnemy = enemyList[i].enemy;

			if (whichEnemy == MyEnemies.DarkNeedle) 
				StartCoroutine(this.darkNeedle(enemyList[i].coord));
			else if (whichEnemy == MyEnemies.CrossShip) 
				StartCoroutine(this.crossShip(enemyList[i].coord));
			else if (whichEnemy == MyEnemies.BomberShip) 
				StartCoroutine(this.bomberShip(enemyList[i].coord));
			else if (whichEnemy == MyEnemies.DualCannon) 
				StartCoroutine(this.dualCannon(enemyList[i].coord));
			else if (whichEnemy == MyEnemies.ShockChain) 
				this.shockChain(enemyList[i].coord);
			else if (whichEnemy == MyEnemies.MetalStar) 
				StartCoroutine(this.metalStar(enemyList[i].coord));
			else if (whichEnemy == MyEnemies.MeteorField) 
				this.meteorField(enemyList[i].coord);				
			else if (whichEnemy == MyEnemies.Boss) 
				this.boss(enemyList[i].coord);				
			else 
				Debug.Log("Enemy Unknow");
			
			// Schedules the next entry relative to this one; after the last entry nothing is added
			// and i moves past the end.
			if(i < enemyList.Length - 1)
				milestone += enemyList[i+1].interval;
			else
				print("Factory Shut Down . . .");
			
			i++;
		}
		
	}
	
	
	public IEnumerator darkNeedle(Vector3 myPos) {
		Vector3 enemyPos;

		enemyPos = myPos;
		GameObject myShip;
		// Seven ships leave the same point 0.8 s apart; only the seventh (j == 6) drops PowerRed.
		for (int j = 0; j <7; j++) {
			myShip = poolDarkNeedle.GetComponent<PoolEnemies>().MakeEnemy(enemyPos, Quaternion.identity);
			if (j == 6)
				myShip.GetComponent<EnemyData>().drop = "PowerRed";
			else 				
				myShip.GetComponent<EnemyData>().drop = "ChargeCrystal R";
				
			yield return new WaitForSeconds(0.8f);
		}
	}
	
	public IEnumerator crossShip(Vector3 myPos) {
		Quaternion rotation;
		GameObject myShip;
		for (int j = 0; j <5; j++) {
			// Even passes (j = 0, 2, 4) are turned 45 degrees about Y, odd passes face forward.
			if (j%2==0)
				rotation = Quaternion.Euler(0, 45, 0);
			else 
				rotation = Quaternion.identity;
				
			myShip = poolCrossShip.GetComponent<PoolEnemies>().MakeEnemy(myPos, rotation);
			if (j == 4)
				myShip.GetComponent<EnemyData>().drop = "PowerBlue";
			else 				
				myShip.GetComponent<EnemyData>().drop = "ChargeCrystal B";
			yield return new WaitForSeconds(0.8f);
		}
	}
	
	public IEnumerator dualCannon(Vector3 myPos) {
		Vector3 enemyPos;
		enemyPos = myPos;
		GameObject myShip;
		for (int j = 0; j <2; j++) {
			myShip = poolDualCannon.GetComponent<PoolEnemies>().MakeEnemy(enemyPos, Quaternion.Euler(0, -180, 0));
			myShip.GetComponent<EnemyData>().drop = "ChargeCrystal3";
			yield return new WaitForSeconds(2);
			// The second cannon spawns two seconds later, 30 units along negative X from the
			// first.
			enemyPos = enemyPos + Vector3.left *30;
		}
	}
	
	//qtd boa 3 a 5
	public IEnumerator bomberShip(Vector3 myPos) {
		Vector3 enemyPos;
		enemyPos = myPos;
		GameObject myShip;
		for (int j = 0; j <3; j++) {
			myShip = poolBomberShip.GetComponent<PoolEnemies>().MakeEnemy(enemyPos, Quaternion.Euler(0, -180, 0));
			myShip.GetComponent<EnemyData>().drop = "ChargeCrystal B";
			yield return new WaitForSeconds(2);
			// Each bomber shifts 15 units toward negative X, giving offsets 0, -15 and -30.
			enemyPos = enemyPos + Vector3.left *15;
		}
	}
	
	public void shockChain(Vector3 myPos) {
		Instantiate(Resources.Load(enemy + "ShockChain"), myPos, Quaternion.Euler(0, -180, 0));	
	}
	
	public IEnumerator metalStar(Vector3 myPos) {
		GameObject myShip;
		for (int j = 0; j < 8; j++) {
			myShip = poolMetalStar.GetComponent<PoolEnemies>().MakeEnemy(myPos, Quaternion.identity);
			if (j == 7)
				myShip.GetComponent<EnemyData>().drop = "PowerGreen";
			else 				
				myShip.GetComponent<EnemyData>().drop = "ChargeCrystal";
			yield return new WaitForSeconds(0.8f);
		}
	}
	
	public void meteorField(Vector3 myPos) {
		GameObject meteor;
		meteor = (GameObject)Instantiate(Resources.Load(enemy + "MeteorField"), myPos, Quaternion.identity);
		// Renaming the root instance to Meteor lets the absolute path below find its child and
		// give it the shared quest counter.
		meteor.name = "Meteor";
		GameObject.Find("/Meteor/MeteorRadar/Modelo").GetComponent<EnemyData>().questCounter = questCounter;
	}
	
	public void boss(Vector3 myPos) {
		// rodar coroutine para tocar som de transição para o boss
		
		StartCoroutine(BossMusic());
		// The boss appears and the quest counter is hidden in the same frame the music fade
		// begins, not after it.
		poolBoss.gameObject.SetActiveRecursively(true);
		questCounter.gameObject.SetActiveRecursively(false);
	}
	public IEnumerator BossMusic(){
		AudioSource mainAudio;
		mainAudio = GameObject.Find("Cenario/Main Camera").GetComponent<AudioSource>();
		if (mainAudio) {
			// Lowers volume by 0.1 every 0.1 s, so a fade from full volume takes about one second
			// before the boss clip starts at full volume.
			while (mainAudio.volume > 0) {
				mainAudio.volume -= 0.1f;
				yield return new WaitForSeconds(.1f);
			}
			mainAudio.clip = bossMusic;
			mainAudio.volume = 1;
			mainAudio.Play();
		}
	}
	
	/// <summary>
	/// Seconds of scaled time accumulated by Update since Start.
	/// </summary>
	public float GetClock() {
		return this.clock;
	} // fim da função
} // fim da classe
