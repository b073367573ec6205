/*
 * Makes a bomber release two pooled mines every two seconds from its first two launchers, using
 * the red or blue mine pool by mineType and the green one otherwise.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIBomberTank : MonoBehaviour {
	
	public string mineType;
	public Transform[] mineLaunchers;
	
	private float clock;
	private PoolEnemies poolMine;
	
	public virtual void OnEnable () {
		clock = 0;
		StartCoroutine(ConfigWeapons());
	}
	
	public virtual void Update () {
		clock += Time.deltaTime;
		// clock starts at 0 on enable, so the first launch comes after ConfigWeapons has already
		// looked up poolMine.
		if (clock > 2) {
			clock = 0;
			poolMine.MakeEnemy(mineLaunchers[0].position, mineLaunchers[0].rotation);
			poolMine.MakeEnemy(mineLaunchers[1].position, mineLaunchers[1].rotation);
		}
	}
	
	public virtual IEnumerator ConfigWeapons () {
		yield return null;
		switch (mineType){
			case "red" : poolMine = GameObject.Find("PoolStarMineR").GetComponent(typeof(PoolEnemies)) as PoolEnemies; break;
			case "blue" : poolMine = GameObject.Find("PoolStarMineB").GetComponent(typeof(PoolEnemies)) as PoolEnemies; break;
			default : poolMine = GameObject.Find("PoolStarMineG").GetComponent(typeof(PoolEnemies)) as PoolEnemies; break;
		}		
	}
}
