/*
 * Dispatches schedule entries by milestone just as the stage 3 factory does, but Update never
 * advances the clock. The clock starts at 10 and moves only through Tunnel, IncreaseClock and
 * SetClock, so gameplay events pace the entries. Start creates an inactive boss, barriers aimed at
 * RoomPosition1, and two inactive tunnels. IncreaseClock also sends the current barrier toward
 * RoomPosition2 and starts its OpenSecondDoor coroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// interval is added to the milestone once the previous entry fires, and coord.x picks the barrier
/// or tunnel index for those kinds.
/// </summary>
[System.Serializable]
public class EnemySpawn4 {
    public float interval;
    public MyEnemies4 enemy;
    public Vector3 coord;
}

[System.Serializable]
public class EnemyFactoryStage4 : MonoBehaviour {	
    public AudioClip bossMusic;
    public GameObject boss4DefenseWall;
    public GameObject[] barriers;
    public GameObject[] tunnels;
	
	public EnemySpawn4[] enemyList;
	float clock;
	string enemy;
	int i;
	float milestone;
	
	GameObject poolBoss;	
	Transform position1;	
	Transform position2;
	
	QuestCounter questCounter ;

	int barrierCounter;
	
	// Use this for initialization
	public virtual void  Start (){
				
		questCounter = (QuestCounter)GameObject.Find("QuestCounter").GetComponent(typeof(QuestCounter));

		barrierCounter = 0;
		enemy = "_Enemies/";
		clock = 0;		
		i = 0;
		milestone = enemyList[i].interval;

		poolBoss = (GameObject)Instantiate(boss4DefenseWall, new Vector3( 0,  5, 180), Quaternion.Euler(0,180,0));			
		poolBoss.gameObject.SetActiveRecursively(false);		

		position1 = GameObject.Find("RoomPosition1").transform;
		position2 = GameObject.Find("RoomPosition2").transform;

		for(int a = 0 ; a < barriers.Length  ; a++)
		{		
			barriers[a] = Instantiate(barriers[a], new Vector3( 0,  -65, 200), Quaternion.identity) as GameObject;			
			((Stage4RoomMove)barriers[a].gameObject.GetComponent(typeof(Stage4RoomMove))).SetTarget(position1);
			barriers[a].gameObject.SetActiveRecursively(false);
		}
		

		tunnels[0] = Instantiate(tunnels[0], new Vector3(0,5,138), Quaternion.Euler(270,180,0)) as GameObject;
		tunnels[0].gameObject.SetActiveRecursively(false);

		tunnels[1] = Instantiate(tunnels[1], new Vector3(0,5, 203), Quaternion.Euler(270,0,0)) as GameObject;
		tunnels[1].gameObject.SetActiveRecursively(false);

		// This overrides the zero set above, so entries whose intervals add up to 10 or less fire
		// on the first frames, one per frame.
		clock = 10;

	}
	
	public virtual void Update (){

		if (clock >= milestone)
			if(i <= enemyList.Length - 1){				
				if (enemyList[i].enemy == MyEnemies4.Barrier)Barrier(enemyList[i].coord);				
				else if (enemyList[i].enemy == MyEnemies4.Boss4DefenseWall)StartCoroutine(Boss4DefenseWall(enemyList[i].coord));
				else if (enemyList[i].enemy == MyEnemies4.Tunnel)StartCoroutine(Tunnel(enemyList[i].coord));																
				else Debug.Log("Enemy Unknow");
				
				if(i < enemyList.Length-1)
					milestone += enemyList[(i+1)].interval;
				else Debug.Log("Factory Shut Down . . .");
				
				i++;
			}

	}
	
	public virtual void Barrier(Vector3 myPos)
	{
		if(myPos.x < 0)myPos.x = 0;
		else if(myPos.x > barriers.Length - 1)myPos.x = barriers.Length - 1;
		barrierCounter = (int)myPos.x;
		barriers[barrierCounter].gameObject.SetActiveRecursively(true);
	}
	
	public virtual IEnumerator Boss4DefenseWall(Vector3 myPos)
	{

		// The boss appears 15 s after its entry fires.
		yield return new WaitForSeconds(15);
		StartCoroutine( BossMusic() );		
		poolBoss.gameObject.SetActiveRecursively(true);		
		poolBoss.gameObject.transform.position = myPos;
		questCounter.gameObject.SetActiveRecursively(false);
	}
	
	public virtual IEnumerator BossMusic()
	{
		AudioSource mainAudio = null;
	   	mainAudio = (AudioSource)GameObject.Find("Cenario/Main Camera").GetComponent(typeof(AudioSource));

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
	
	public virtual IEnumerator Tunnel(Vector3 myPos)
	{
		// x is truncated but not clamped, so it must be 0 or 1. The tunnel shows after 8 s, the
		// clock gains 10 at 28 s, and the tunnel hides at 48 s.
		float tunnelIndex = myPos.x;
		yield return new WaitForSeconds(8);
		tunnels[(int)tunnelIndex].gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds(20);
		clock += 10;
		yield return new WaitForSeconds(20);
		tunnels[(int)tunnelIndex].gameObject.SetActiveRecursively(false);
		

	}
	
	public virtual float GetClock()
	{
		return clock;
	}

	public virtual void SetClock(float f)
	{						
		// Lowering the clock delays the next entry, because the milestone never goes back;
		// negative input is treated as 0.
		if(f < 0)f = 0;
		clock = f;
	}
	
	/// <summary>
	/// Each call moves the clock 10 s ahead and releases the barrier most recently activated by
	/// Barrier.
	/// </summary>
	public virtual void IncreaseClock()
	{		
		clock += 10;
		BarrierOut(barrierCounter);
	}

	/// <summary>
	/// The coroutine runs on the Stage4RoomMove component, so it lives with that barrier rather
	/// than with this factory.
	/// </summary>
	public virtual void BarrierOut(int barrierIndex)
	{	
		((Stage4RoomMove)barriers[barrierIndex].GetComponent(typeof(Stage4RoomMove))).SetTarget(position2); 
		((Stage4RoomMove)barriers[barrierIndex].GetComponent(typeof(Stage4RoomMove))).StartCoroutine(((Stage4RoomMove)barriers[barrierIndex].GetComponent(typeof(Stage4RoomMove))).OpenSecondDoor());
	}
}
