/*
 * On start, caches the EnemyFactoryStage9 on EnemyFactory9 and, three seconds later, sets that
 * factory's clock to the value read at start plus 10.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CheckBossS9 : MonoBehaviour {
	private EnemyFactoryStage9 enemyFactory;
	
	public virtual void Start() {
		enemyFactory = (EnemyFactoryStage9) GameObject.Find("EnemyFactory9").GetComponent(typeof(EnemyFactoryStage9));
		StartCoroutine(ExecuteMe());
	}
	
	public virtual IEnumerator ExecuteMe() {
		float time = enemyFactory.GetClock();
		yield return new WaitForSeconds(3);
		enemyFactory.SetClock(time + 10);
	}
}
