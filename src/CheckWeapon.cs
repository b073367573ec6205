/*
 * Runs the third lesson, in which the player must switch weapons three times. Update configures
 * the component on its first frame. It then counts presses of the Weapon button on desktop, or on
 * mobile new touches that land in one area of the control panel as mapped by ButtonSphereMobile.
 * Each count redraws the progress text, and at three a coroutine shows a completion message for 3
 * seconds, asks TutorialFactory for the next lesson and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class CheckWeapon : MonoBehaviour {

	bool once;
	ButtonSphereMobile buttonSphereMobile;
	DadosSys mySys;
	Touch touch1;
	/// <summary>
	/// Number of weapon switches seen, kept between 0 and 3 and shown as DONE: n / 3.
	/// </summary>
	int change;
	
	public void  ConfigMe (){

		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));

		// The touch panel component is fetched only on mobile, because only the mobile branch of
		// Update reads it.
		if(mySys.IsMobileVersion())
			buttonSphereMobile = (ButtonSphereMobile)GameObject.Find("ControlMobile").GetComponent(typeof(ButtonSphereMobile));

		once = false;
		change = 0;
		UpdateMsg();
		((GUItutorial)this.gameObject.GetComponent(typeof(GUItutorial))).setTop(30);
	}

	
	public void  UpdateMsg (){
		string texto = null;
		
		EnumLanguage mLang = mySys.GetLanguage();
		if(mLang == EnumLanguage.portugueseBRAZIL){
			texto = GetText("ptbrLesson3");
		}else{
			texto = GetText("engLesson3");
		}		
		((GUItutorial)this.gameObject.GetComponent(typeof(GUItutorial))).setTexto(texto);
	}
		
		
	public void  Update (){
		
		if(!mySys) ConfigMe();
        // While the game is paused, input is skipped and nothing is counted.
        if (Time.timeScale == 0 ) return;
		if(mySys.IsMobileVersion()){
			// Every finger is read, as the joystick panel reads them.
			for(int i=0;i<Input.touches.Length;i++){
				touch1 = Input.touches[i];
				if(touch1.phase == TouchPhase.Began || touch1.phase == TouchPhase.Moved){
					Vector3 spark = buttonSphereMobile.GetSparkPosition(touch1.position);
					
					// Only a touch's first frame counts, and only when the returned position has
					// 0.5 < x < 0.7 and y < 0.4. For example, (0.6, 0.2) counts, while (0.7, 0.2)
					// or (0.6, 0.4) does not.
					if(touch1.phase == TouchPhase.Began)
						if(!(spark.x <= 0.5f || spark.x >= 0.7f || spark.y >= 0.4f )){
							change++;
							if(change>3) change = 3;
							UpdateMsg();
						}
				}
			}
		}else{
			if(Input.GetButtonDown("Weapon")){
				change++;
				if(change>3) change = 3;
				UpdateMsg();
			}	
		}
		
		// The once flag keeps the coroutine from starting again, because change stays at 3 during
		// the wait.
		if(change == 3 && !once){
			once = true;
			StartCoroutine(completeQuest());
		}
	}
	
	public IEnumerator  completeQuest (){
		string txtr = null;
		
		EnumLanguage mLang = mySys.GetLanguage();
		if(mLang == EnumLanguage.portugueseBRAZIL){
			txtr = GetText("ptbrComplete3");
		}else{
			txtr = GetText("engComplete3");
		}
		((GUItutorial)this.gameObject.GetComponent(typeof(GUItutorial))).setTexto(txtr);
		yield return new WaitForSeconds(3);
		
		((TutorialFactory)GameObject.Find("TutorialFactory").GetComponent(typeof(TutorialFactory))).MakeQuest();
		Destroy(this.gameObject);
	}
	public string  GetText ( string str  ){
		string outTxt = null;
		
		if(!mySys.IsMobileVersion()){
			switch(str){
				case "engLesson3":
					outTxt = "LESSON 3 - SELECT WEAPON\n" + 
						"PUSH the Spacebar to\n" + 
						"change your weapon!\n" + 
						"DONE: " + change + " / 3";
					break;
				case "ptbrLesson3":
					outTxt = "OBJETIVO 3 - SELECIONAR ARMA\n" + 
						"Pressione a barra de espaço\n" + 
						"para selecionar a arma!\n" +
						"CONCLUIDO: " + change + " / 3";
					break;
				case "engComplete3":
					outTxt = "Good job pilot!";
					break;
				case "ptbrComplete3":
					outTxt = "Bom Trabalho piloto!";
					break;
			}
		}else{
			switch(str){
				case "engLesson3":
					outTxt = "LESSON 3 - SELECT WEAPON\n" + 
						"Touch Weapon Select button\n" +
						"to change your weapon!\n" +
						"DONE: " + change + " / 3";
					break;
				case "ptbrLesson3":
					outTxt = "OBJETIVO 3 - SELECIONAR ARMA\n" + 
						"Toque no botão Weapon Select\n" + 
						"para selecionar a arma!\n" +
						"CONCLUÍDO: " + change + " / 3";
					break;
				case "engComplete3":
					outTxt = "Good job pilot!";
					break;
				case "ptbrComplete3":
					outTxt = "Bom Trabalho piloto!";
					break;
			}			
		}
		
		return outTxt;
	}
}
