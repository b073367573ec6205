/*
 * Shows a promotion screen for the full version, with fixed text boxes and an exit button.
 * Pressing exit frees the cursor and starts goNext. goNext fades out through the LoadLevel
 * component on "FaseDados", waits two seconds, then loads "StartWindow". The button label comes
 * from GetText, which picks English or Portuguese from the DadosSys language.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class GUIbuyNow : MonoBehaviour{

	public GUISkin menus;
	private DadosSys mySys;


	private string txt;

	private bool backOnce;

	public virtual void Start(){

		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		// Resetting timeScale to 1 lets the scaled two-second wait in goNext run out even if an
		// earlier scene left the game paused.
		Time.timeScale = 1;
		backOnce = false;
	
	}

	public virtual void OnGUI(){

	
		float MenuWidth = Screen.width;
		float MenuHeight = Screen.height;
		
		GUI.depth = 1;
		GUI.skin= menus; 


		txt = "   FULL VERSION";
		GUI.Box(new Rect(MenuWidth*0.5f-150,MenuHeight*0.025f, 300, 30),txt );


		string texto = "10 LEVELS\nNEW ENEMIES\nNEW SCENARIOS\nNEW BOSSES";
		GUI.Box(new Rect(MenuWidth*0.5f,MenuHeight*0.1f, 140, 80),texto );
		
		
		GUI.Box(new Rect(MenuWidth*0.025f,MenuHeight*0.5f, 160, 85),"On GooglePlay!" );

		
		
			if (GUI.Button(new Rect(MenuWidth*0.025f+20,MenuHeight*0.5f+30,120,45),GetText("exit"))) {
			// OnGUI runs several times per frame and the button stays drawn, so backOnce makes
			// sure only one fade-and-load coroutine starts.
			if(!backOnce){
				backOnce = true;
				Screen.lockCursor = false;
				StartCoroutine (goNext("StartWindow"));
			}
		}

	
	}


	public virtual IEnumerator  goNext( string scene  ){
		var load  = ((LoadLevel)(GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel))));
		load.FadeOut();
		// The wait gives the fade time to play before the scene switch.
		yield return  new WaitForSeconds(2);
		
		load.goNext(scene);
		
	}

	public virtual string GetText( string str  ){
		
		// Any key other than "exit" returns null, and every language other than englishUSA gets
		// the Portuguese text.
		string result = null;
		if(mySys.GetLanguage() == EnumLanguage.englishUSA){
			if (str == "exit")
				result = "Exit";
		}else{
			if (str == "exit")
				result = "Sair";
			
		}
		return result;
		
	}

	public void Main() {}
}
