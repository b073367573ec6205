/*
 * Runs the first tutorial lesson. It waits for the object tagged Player, then latches a flag for
 * each sign of the ship's x and z direction as MoveShip reports it, in any order and across any
 * number of frames. Once all four flags are set, a coroutine shows a completion message, asks
 * TutorialFactory for the next lesson and destroys this lesson object. Texts come from GetText
 * according to the language and platform DadosSys reports, and they are shown through the
 * GUItutorial on the same object.
 */
using UnityEngine;
using System.Collections;

public class CheckMove : MonoBehaviour {
	
	bool hp;
	bool hn;
	bool vp;
	bool vn;
	
	bool once;
	
    MoveShip myControl;
    DadosSys mySys;
    GameObject go;

	/// <summary>
	/// This must run only after go is set, because it reads MoveShip from that object; Update
	/// ensures this by calling it on the first frame after the player is found.
	/// </summary>
	public void  ConfigMe (){

		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));	

		myControl = (MoveShip)go.GetComponent(typeof(MoveShip));
		once = false;
		hp = false;
		hn = false;
		vp = false;
		vn = false;
		
		string texto = null;
		
		// Only portugueseBRAZIL selects the Portuguese text, and every other language gets the
		// English one.
		EnumLanguage mLang = mySys.GetLanguage();
		if(mLang == EnumLanguage.portugueseBRAZIL){
			texto = GetText("ptbrLesson1");
		}else{
			texto = GetText("engLesson1");
		}
		
		((GUItutorial)this.gameObject.GetComponent(typeof(GUItutorial))).setTexto(texto);
		((GUItutorial)this.gameObject.GetComponent(typeof(GUItutorial))).setTop(30);
	}
		
	public void  Update (){
		// The player is found in one frame and configured in a later one, so no direction is read
		// in the frame the player first appears.
		if(!go){
			go = GameObject.FindGameObjectWithTag("Player");
		}else{	
			if(!myControl) ConfigMe();	
			if(myControl.GetDirection().z > 0)
				vp = true;
		
			if(myControl.GetDirection().z < 0)		
				vn = true;

			if(myControl.GetDirection().x > 0)
				hp = true;

			if(myControl.GetDirection().x < 0)		
				hn = true;				
			
			// The once flag stops the coroutine from starting again on later frames, because the
			// four flags stay true during the wait.
			if(hp && hn && vp && vn && !once){
				once = true;
				StartCoroutine(completeQuest());
			}
		}
	}
	
	public IEnumerator  completeQuest (){
		string txtr = null;
		
		EnumLanguage mLang = mySys.GetLanguage();
		if(mLang == EnumLanguage.portugueseBRAZIL){
			txtr = GetText("ptbrComplete1");
		}else{
			txtr = GetText("engComplete1");
		}
		// The completion text stays up for 3 seconds before the next lesson.
		((GUItutorial)this.gameObject.GetComponent(typeof(GUItutorial))).setTexto(txtr);
		yield return new WaitForSeconds(3);
		
		((TutorialFactory)GameObject.Find("TutorialFactory").GetComponent(typeof(TutorialFactory))).MakeQuest();
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// An unknown key falls through the switch and returns null.
	/// </summary>
	public string  GetText ( string str  ){
		string outTxt = null;
		
		if(!mySys.IsMobileVersion()){
			switch(str){
				case "engLesson1":
					outTxt = "LESSON 1 - STARSHIP CONTROLS\n" + 
						"PUSH the directional buttons :\n" + 
						"Up, Down, Left, Right\n" + 
						"to move the ship!";
					break;
				case "ptbrLesson1":
					outTxt = "OBJETIVO 1 - Controlar a nave\n" + 
						"Pressione as setas direcionais :\n" + 
						"Cima, Baixo, Esquerda e Direita\n" + 
						"para mover a nave!";
					break;
				case "engComplete1":
					outTxt = "Good job pilot!\n" + 
						"Time to test your\n" +
						"weapon system.";
					break;
				case "ptbrComplete1":
					outTxt = "Bom Trabalho piloto!\n" + 
						"Hora de testar o seu\n" + 
						"sistema de armas.";
					break;
			}
		}else{
			switch(str){
				case "engLesson1":
					outTxt = "LESSON 1 - STARSHIP CONTROLS\n" + 
						"Touch the Sphere in the painel\n" + 
						"to move the ship in the four\n" + 
						"directions!";
					break;
				case "ptbrLesson1":
					outTxt = "OBJETIVO 1 - CONTROLE DA NAVE\n" + 
						"Toque na Esfera no painel :\n" + 
						"para mover a nave nas quatro\n" + 
						"direções!";
					break;
				case "engComplete1":
					outTxt = "Good job pilot!\n" + 
						"Time to test your\n" +
						"weapon system.";
					break;
				case "ptbrComplete1":
					outTxt = "Bom Trabalho piloto!\n" + 
						"Hora de testar o seu\n" + 
						"sistema de armas.";
					break;
			}
		}
		
		return outTxt;
		}
}
