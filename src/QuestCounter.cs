/*
 * Tracks quest points toward questObjective, showing a counter at the top right until the
 * objective is reached and then a brief Quest Completed banner.
 */
using UnityEngine;
using System.Collections;

public class QuestCounter : MonoBehaviour {
	
	public GUISkin menus;
	public int questObjective;
	public float dropDelay;

	int questPoint;
	bool isCompleted;
	bool isMsg;
	string completeMsg;
	
	public void  Start (){
		questPoint = 0;
		isCompleted = false;
		isMsg = false;
	}

	public void  OnGUI (){
	GUI.skin = menus;
	if(!isCompleted)
		GUI.Box(new Rect(Screen.width - 125, Screen.height * 0.04f ,100 , 22), "Quest: " + questPoint + " / " + 
		questObjective, "empty");
	else if(isMsg)
		GUI.Box(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.035f, 200, 22), "Quest Completed!", "empty");
	}
	
	/// <summary>
	/// Has effect only when started as a coroutine. Reaching the objective clamps the count and
	/// shows the banner, then it waits dropDelay seconds, spawns two capsules at x = -15 and x =
	/// 15, and hides the banner 3 seconds later.
	/// </summary>
	public IEnumerator  AddQuestPoint (){
		// Points after completion drop nothing more.
		if(isCompleted) yield break;
		questPoint++;
		if(questPoint >= questObjective){
			isCompleted = true;
			questPoint = questObjective;
		}
		
		if(questPoint == questObjective){			
		
			isMsg = true;
			yield return new WaitForSeconds(dropDelay);
			
			Instantiate(Resources.Load("_Itens/Capsule"),
				new Vector3(-15, 4, 92),
				Quaternion.identity);			
			Instantiate(Resources.Load("_Itens/Capsule"),
				new Vector3(15, 4, 92),
				Quaternion.identity);
				
			yield return new WaitForSeconds(3);
			isMsg = false;
		}
	}
}
