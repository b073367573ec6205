/*
 * Keeps a reusable set of enemies loaded from Resources under _Enemies by prefab name. Start
 * builds poolSize children, turns each off, and renames this object "Pool" plus the prefab name.
 * MakeEnemy reactivates the first inactive enemy through TurnOn, or makes a new one when all are
 * in use, so the pool grows.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PoolEnemies : MonoBehaviour {
	
	public string enemyPrefabName;
	public int poolSize;
   	public ArrayList enemies;
		
	public virtual void Start () {
		enemies = new ArrayList();  
		for (int i = 0; i < poolSize; i ++) {
			GameObject myEChild = null;
			myEChild = Instantiate(Resources.Load("_Enemies/" + enemyPrefabName), gameObject.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
			myEChild.gameObject.transform.parent = gameObject.transform;
			enemies.Add(myEChild.gameObject);
			(myEChild.gameObject.GetComponent(typeof(EnemyData))as EnemyData).StartCoroutine((myEChild.gameObject.GetComponent(typeof(EnemyData))as EnemyData).TurnOff());
		}
		gameObject.name = "Pool" + enemyPrefabName;
	}		

	public virtual GameObject MakeEnemy (Vector3 pos, Quaternion rot) {
		bool found = false;
		GameObject eChild = null;
		foreach (GameObject g in enemies) {
			if (g.gameObject.active == false){
				found = true;
				eChild = g;
				break;
			}
		}
		if (found){
			eChild.gameObject.SetActiveRecursively(true);
			(eChild.gameObject.GetComponent(typeof(EnemyData))as EnemyData).StartCoroutine((eChild.gameObject.GetComponent(typeof(EnemyData))as EnemyData).TurnOn(pos, rot));			
		}
		else {
			GameObject myEChild = null;
			// A newly made enemy skips TurnOn and starts at pos and rot directly.
			myEChild = Instantiate(Resources.Load("_Enemies/" + enemyPrefabName), pos, rot) as GameObject;
			myEChild.gameObject.transform.parent = gameObject.transform;
			enemies.Add(myEChild.gameObject);
			eChild = myEChild;
			Debug.Log("Created:" + myEChild.gameObject.name);
		}
		return eChild.gameObject;
	}
	
	public virtual void AddToPool (GameObject go) {
		enemies.Add(go.gameObject);
	}
}
