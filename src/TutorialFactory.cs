/*
 * Sequences the tutorial. Start sets up the mobile hint arrows and creates lesson 1, and each
 * lesson object calls MakeQuest when it is done, advancing through the shooting and weapon lessons
 * to the Stage1 stage clear.
 */
using UnityEngine;

public class TutorialFactory : MonoBehaviour {

	int questNumber;
	DadosSys dadosSys;
	Renderer arrowSphere;
	Renderer arrowCharge;
	Renderer arrowWeapon;
	
	public void  Start (){
		dadosSys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys)); 
		
		// On mobile only the sphere arrow starts visible; on desktop the whole arrow hierarchy is
		// switched off and the renderer fields stay null.
		if(dadosSys.IsMobileVersion()){
			arrowSphere = (Renderer)GameObject.Find("MobileArrows/ArrowSphere").GetComponentInChildren(typeof(Renderer));
			arrowCharge = (Renderer)GameObject.Find("MobileArrows/ArrowCharge").GetComponentInChildren(typeof(Renderer));
			arrowWeapon = (Renderer)GameObject.Find("MobileArrows/ArrowWeapon").GetComponentInChildren(typeof(Renderer));
			arrowCharge.enabled = false;
			arrowWeapon.enabled = false;
		}else{
			GameObject.Find("MobileArrows").SetActiveRecursively(false);
		}
		
		questNumber = 0;
		MakeQuest();
	}
	
	/// <summary>
	/// The arrow toggles sit behind the mobile check because the renderers are never fetched on
	/// desktop; calls past 4 only log a message.
	/// </summary>
	public void  MakeQuest (){
		questNumber++;

		switch(questNumber){
			case 1:
				Instantiate(Resources.Load("_Tutorial/CheckMove"));
				break;
			case 2:
				Instantiate(Resources.Load("_Tutorial/CheckShoot"));
				if(dadosSys.IsMobileVersion()){
					arrowSphere.enabled = false;
					arrowCharge.enabled = true;
					arrowWeapon.enabled = false;
				}
				break;
			case 3:
				Instantiate(Resources.Load("_Tutorial/CheckWeapon"));
				if(dadosSys.IsMobileVersion()){
					arrowSphere.enabled = false;
					arrowCharge.enabled = false;
					arrowWeapon.enabled = true;
				}
				break;
			case 4: ((LoadLevel)GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel))).StartCoroutine(((LoadLevel)GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel))).StageClear("Stage1"));
				if(dadosSys.IsMobileVersion()){
					arrowSphere.enabled = false;
					arrowCharge.enabled = false;
					arrowWeapon.enabled = false;
				}
				break;
			default:
				Debug.Log("Tutorial Finished!!!");
				break;
		}
	}
}
