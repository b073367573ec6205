/*
 * Keeps a fixed-size pool of enemy instances loaded by name from Resources and hands them out on
 * demand. Start fills the array, parents and names each instance, and runs its EnemyData.TurnOff
 * coroutine. MakeEnemy reactivates the first inactive instance and runs TurnOn with the requested
 * pose.
 */
using UnityEngine;

[System.Serializable]
public class PoolTestes : MonoBehaviour {

	public string enemyPrefabName;
	public int poolSize;
	public GameObject[] enemies;
	float posx;
	
	public void Start()
	{
		enemies = new GameObject[poolSize];
		for(int i = 0; i < poolSize; i++)
		{
			// The prefab must carry an EnemyData component, which is read just below.
			enemies[i] = Instantiate(Resources.Load("_Enemies/" + enemyPrefabName), transform.position, Quaternion.Euler(0,0,0)) as GameObject;
			enemies[i].gameObject.transform.parent = gameObject.transform;
			enemies[i].name = enemyPrefabName + i;
			enemies[i].gameObject.GetComponent<EnemyData>().StartCoroutine(enemies[i].gameObject.GetComponent<EnemyData>().TurnOff());
			
		}
		gameObject.name = "Pool" + enemyPrefabName;
	}
	
	public GameObject MakeEnemy(Vector3 pos, Quaternion rot)
	{	
		// -1 marks that no inactive instance was found, and then null is returned.
		int enemyIndex = -1;
		//Looks through the enemy List for a inactive one
		for(int i = 0; i < poolSize; i++)
		{
			if(!enemies[i].gameObject.active)
			{
				enemyIndex = i;
				break;
			}
		}
		
		if(enemyIndex >= 0)//Rewrites the data of the found index 
		{
			enemies[enemyIndex].gameObject.SetActiveRecursively(true);
			enemies[enemyIndex].gameObject.GetComponent<EnemyData>().StartCoroutine(enemies[enemyIndex].gameObject.GetComponent<EnemyData>().TurnOn(pos, rot));
			return enemies[enemyIndex].gameObject;
		}
		else//No inactive enemy found in the List
		{
			return null;
		}
	}

	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.R))
		{
			// posx starts at 0, so successive presses give 20, -20, 20 and so on.
			if(posx == 20) posx = (-20); else if (posx == -20) posx = 20; else posx = 20;
			MakeEnemy(new Vector3(posx, 4, 90), Quaternion.Euler(0,0,0));
		}
	}
}
