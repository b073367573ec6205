/*
 * Runs the second lesson, which counts down five targets. TutorialEnemy instances report each
 * disable through ReduceEnemyNumber, which refreshes the GUItutorial message. At zero it starts a
 * coroutine that shows a completion text for 2 seconds, asks TutorialFactory for the next lesson
 * and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class CheckShoot : MonoBehaviour {

	int enemyNumber;
	string txtt;

    DadosSys mySys;

    public void  Start (){

		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));	

		// The object is renamed so that TutorialEnemy can find it with
		// GameObject.Find("CheckShoot"), because a copy made by Instantiate otherwise carries a
		// (Clone) suffix.
		name = "CheckShoot";
		transform.position = new Vector3(0, 4, 100);
		enemyNumber = 5;
		NewText(enemyNumber);
	}
	
	/// <summary>
	/// Decrements the count and clamps it at zero. For example, from 1 the call gives 0, redraws
	/// the text and starts the completion coroutine.
	/// </summary>
	public void ReduceEnemyNumber (){
		enemyNumber--;
		if(enemyNumber<0) enemyNumber = 0;
		NewText(enemyNumber);		
		if(enemyNumber == 0) StartCoroutine(completeQuest());
	}
	
	public void NewText ( int i  ){
		
		string texto = null;
		
		EnumLanguage mLang = mySys.GetLanguage();
		if(mLang == EnumLanguage.portugueseBRAZIL){
			texto = GetText("ptbrLesson2");
		}else{
			texto = GetText("engLesson2");
		}
		
		((GUItutorial)this.gameObject.GetComponent(typeof(GUItutorial))).setTexto(texto);
		((GUItutorial)this.gameObject.GetComponent(typeof(GUItutorial))).setTop(30);	
	}
	
	public IEnumerator  completeQuest (){
		string txtr = null;
		
		EnumLanguage mLang = mySys.GetLanguage();
		if(mLang == EnumLanguage.portugueseBRAZIL){
			txtr = GetText("ptbrComplete2");
		}else{
			txtr = GetText("engComplete2");
		}
		((GUItutorial)this.gameObject.GetComponent(typeof(GUItutorial))).setTexto(txtr);
		yield return new WaitForSeconds(2);

		((TutorialFactory)GameObject.Find("TutorialFactory").GetComponent(typeof(TutorialFactory))).MakeQuest();
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// The English lesson texts splice in the enemyNumber field, so each call shows the current
	/// count; an unknown key returns null.
	/// </summary>
	public string  GetText ( string str  ){
		string outTxt = null;
		
		if(!mySys.IsMobileVersion()){
			switch(str){
				case "engLesson2":
					outTxt = "LESSON 2 - SHOOT\n" + 
						"PUSH the [Ctrl] button:\n" + 
						"to shoot!\n" +
						"Remaining targets: [" + enemyNumber + "]";
					break;
				case "ptbrLesson2":
					outTxt = "OBJETIVO 2 - ATIRAR\n" + 
						"Pressione o botão [Ctrl] :\n" + 
						"para atirar!";
					break;
				case "engComplete2":
					outTxt = "Good job pilot!";
					break;
				case "ptbrComplete2":
					outTxt = "Bom Trabalho piloto!";
					break;
			}
		}else{
			switch(str){
				case "engLesson2":
					outTxt = "LESSON 2 - SHOOT\n" + 
						"Touch the Attack Mode button to\n" + 
						"toggle between Auto / Charged " +
						"Shot!\n" +  
						"Remaining targets: [" + enemyNumber + "]";
					break;
				case "ptbrLesson2":
					outTxt = "OBJETIVO 2 - ATIRAR\n" + 
						"Toque no botão de Modo de Ataque para\n" + 
						"alternar entre os modos de tiro!";
					break;
				case "engComplete2":
					outTxt = "Good job pilot!";
					break;
				case "ptbrComplete2":
					outTxt = "Bom Trabalho piloto!";
					break;					
			}
		}
		
		return outTxt;
		}
}
