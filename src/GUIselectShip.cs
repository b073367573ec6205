/*
 * Runs the ship selection screen. On start it reads the player's network points and version from
 * the shared DadosSys to unlock the Bluebird and Lasermark ships, and OnGUI then draws the current
 * ship's description with exit and select buttons. Select passes the stored ship to Action, which
 * either saves ship and weapon type in DadosSys and opens the mission list after a short delay, or
 * raises a warning overlay. Exit, the tutorial and each stage go through goNext, which fades out
 * and loads the scene. The flags showMe, warningOn and missionSelectOn decide which of these
 * layers OnGUI shows.
 */
using System;
using System.Collections;
using UnityEngine;
	
[Serializable]
public class GUIselectShip : MonoBehaviour
{
	public GUISkin menus;
	public Texture2D merienShadow;
	public Texture2D borkShadow;
	public Texture2D[] boxText;
 
	DadosSys mySys;
	Component[] myButtons;
	string shipbox;
	string warningTxt;
	ShipSounds mySounds;
	bool selected;
	bool missionSelected;
	bool showMe;
	bool warningOn;
	bool missionSelectOn;
	
	/// <summary>
	/// Only set on the mobile version; Action checks it before calling it.
	/// </summary>
	ButtonSelectShipMobile buttonSelectShipMobile;

    	public  virtual  void  Start (){
        // Both lookups expect objects named Sistema and FaseDados in the scene, and later methods
        // use mySys and mySounds without null checks.
        mySys = (DadosSys) GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
        mySounds = (ShipSounds) GameObject.Find("FaseDados").GetComponent(typeof(ShipSounds));
    	Time.timeScale = 1;
		selected = false;
		warningOn = false;
		missionSelectOn = false;
		missionSelected = false;
		showMe = true;

		// mobile
		if (mySys.IsMobileVersion()) {
			UnityEngine.Object.Destroy(GameObject.Find("ButtonsWeb"));
			// On mobile the web button set is destroyed and the mobile prefab is loaded from
			// Resources and placed at a fixed position.
			GameObject go = Instantiate(Resources.Load("ButtonsMobile"), new Vector3(-8,0,35), Quaternion.identity) as GameObject;
			go.name = "ButtonsMobile";
			buttonSelectShipMobile = go.gameObject.GetComponent(typeof(ButtonSelectShipMobile)) as ButtonSelectShipMobile; 
		} // end mobile
		
		if (mySys.GetLanguage() == EnumLanguage.englishUSA )
			warningTxt = "Ship unavaliable!\nInsufficient Network Points!";
		else
			warningTxt = "Nave nao disponivel!\nNetwork Points insuficientes!";
		
		// Locked ships get shadow art below 1000 points for Merien and 2000 for Bork; otherwise
		// the ship is unlocked. The full version shows both regardless of points.
		if (	mySys.GetNetworkPoints() < 1000 && 
					!mySys.IsFullVersion()) 
			GameObject.Find("/FullMerien/Image").renderer.material.mainTexture = merienShadow;
		else mySys.SetBbPermission(true);
		
		// Example: with 1500 points and no full version, Bluebird permission is granted while
		// Lasermark keeps its shadow and gets no permission.
		if (	mySys.GetNetworkPoints() < 2000 && 
					!mySys.IsFullVersion()) 
			GameObject.Find("/FullBork/Image").renderer.material.mainTexture = borkShadow;
		else mySys.SetLmPermission(true);
			
    	// Swaps the language plate after one frame.
    	StartCoroutine(ChangePlate());
	}
	
	public virtual void  OnGUI (){
    	float sw = Screen.width;
    	float sh = Screen.height;
    	
		GUI.depth = 1;
		GUI.skin = menus;
		
		UpdateShipBox();
		
		GUI.Box(new Rect(sw*0.5f-200,sh*0.8f,400,100),string.Empty);
		GUI.Box(new Rect(sw*0.5f-160,sh*0.8f,320,90),shipbox,"weaponbox");

		// The exit and select buttons appear only while no overlay is open and no scene change has
		// started.
		if (showMe && !warningOn && !missionSelectOn) {		
			if (GUI.Button(new Rect(sw*0.5f-120, sh-sh*0.26f, 80, sh*0.05f), GetText("exit")) ) {
				Screen.lockCursor = false;
				StartCoroutine(goNext("StartWindow"));
			}
			if (GUI.Button(new Rect(sw*0.5f+20, sh-sh*0.26f, 110, sh*0.05f), GetText("select")) ) {
				Screen.lockCursor = false;
				mySounds.PlayMe(0,0.8f);
				// Action checks whichever ship DadosSys currently holds against the permissions
				// set in Start.
				StartCoroutine(Action(mySys.GetPlayerShip())); 
		  } 		
		}
		if (warningOn) {
			GUI.Box(new Rect(0, 0, sw, sh), string.Empty);
			// The warning covers the screen, and clicking its bar closes it so the main buttons
			// return.
			if (GUI.Button(new Rect(0, sh*0.475f, sw, 60), warningTxt) )
				warningOn = false;
		}
		
		if(missionSelectOn) {
			GUI.Box(new Rect(0, 0, sw, sh), string.Empty,"optionBox");
			
			// Tutorial
			if (GUI.Button(new Rect(0, 0, sw, sh*0.09f), "Tutorial") && !missionSelected ) {
				Screen.lockCursor = false;
				missionSelected = true;
				StartCoroutine(goNext("Tutorial")); }
		    
		    // Missions	
			for(int i=1; i<=mySys.GetLevelPermission(); i++) {				
				if ( GUI.Button(new Rect(0f, sh*0.09f*i, sw, sh*0.09f),"Stage"+i) && !missionSelected  ) {
				Screen.lockCursor = false;
				missionSelected = true;
				StartCoroutine(goNext("Stage"+i)); }
			}
			
			// Blocked
			GUI.color = Color.gray;
			// The remaining rows up to 10 are plain boxes. With permission 3 these are rows 4 to
			// 10.
			for(int i=mySys.GetLevelPermission()+1; i<=10; i++) {				
				GUI.Box (new Rect(0f, sh*0.09f*i, sw, sh*0.09f),"Stage"+i +" locked"); }
		}
	
	}	// end OnGUI
	
	public virtual IEnumerator goNext ( string scene ){
 		// Clearing showMe hides exit and select, so they can't be pressed again during the fade.
 		showMe = false;
 		LoadLevel load = GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel)) as LoadLevel;
			
		// Game scenes play sound 2, and returning to StartWindow plays sound 0.
		if (scene != "StartWindow") {
				mySounds.PlayMe(2,0.5f);
		}
		else {
				mySounds.PlayMe(0,0.8f);
		}
			 			  
		load.FadeOut();
		
		// Loading starts two seconds after the fade begins.
		yield return new WaitForSeconds (2f); 
	   	load.goNext(scene);
	}
	
	/// <summary>
	/// Runs on every OnGUI pass. Any ship name other than battleray or bluebird shows the lasermark
	/// text.
	/// </summary>
	public virtual void  UpdateShipBox (){
		string ship = mySys.GetPlayerShip(); 
		
		if (ship == "battleray")
			shipbox = GetText("battleray");
		else if (ship == "bluebird")
			shipbox = GetText("bluebird");
		else
			shipbox = GetText("lasermark");
	}
	
	// muda plaqueta de lingua
	public virtual IEnumerator ChangePlate (){
		
	// Waits one frame before swapping the texture. boxText needs at least two entries: index 0 for
	// English and 1 for any other language.
	yield return null;
	
	if (mySys.GetLanguage() == EnumLanguage.englishUSA )
		(GameObject.Find("/SelecionePiloto/Image").GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = boxText[0];
	else
		(GameObject.Find("/SelecionePiloto/Image").GetComponent(typeof(Renderer)) as Renderer).material.mainTexture = boxText[1];
	}
	
	public virtual IEnumerator Action( string s ){
	
	  // Battleray is always accepted, while bluebird and lasermark also need the permission
	  // granted in Start.
	  if (s == "battleray") {
		selected = true;
		mySys.SetPlayerShip("battleray");
		mySys.SetWeaponType(EnumWeaponType.Green);		
		mySys.ResetWeaponSystem();
		// Only present on mobile.
		if (buttonSelectShipMobile)
			buttonSelectShipMobile.SetOnce(true);
		StartCoroutine(MissionSelect());
	}
    else if (s == "bluebird" && mySys.GetBbPermission()) {
		selected = true;
		mySys.SetPlayerShip("bluebird");
		mySys.SetWeaponType(EnumWeaponType.Blue);
		mySys.ResetWeaponSystem();
		if (buttonSelectShipMobile)
			buttonSelectShipMobile.SetOnce(true);
		StartCoroutine(MissionSelect());
	}
    else if (s == "lasermark" && mySys.GetLmPermission()) {
		selected = true;
		mySys.SetPlayerShip("lasermark");
		mySys.SetWeaponType(EnumWeaponType.Red);
		mySys.ResetWeaponSystem();
		if (buttonSelectShipMobile)
			buttonSelectShipMobile.SetOnce(true);
		StartCoroutine(MissionSelect());
	}
    else {
		// A locked ship clears selected and shows the warning one frame later.
		selected = false;	
		yield return null; // para melhorar frame-rate
		warningOn = true;
	}
	} // end Action
	
	public virtual IEnumerator MissionSelect (){
		// The mission list opens a quarter second after a ship is accepted.
		yield return new WaitForSeconds (0.25f);
		missionSelectOn = true;
	}
	
	public virtual bool  GetSelected (){
		return selected;
	}
	public virtual bool  GetWarningOn (){
		return warningOn;
	}

	/// <summary>
	/// Returns fixed labels in English or, for any other language, Portuguese. Both switches have a
	/// default, so an unknown key gives the lasermark description rather than null.
	/// </summary>
	public virtual String GetText(String str) {
		String text = null;

		// lingua inglesa
		if (mySys.GetLanguage() == EnumLanguage.englishUSA)
		switch (str) {
			case "exit" :
				text = "EXIT";
				break;
			case "select" :
				text = "SELECT";
				break;
			case "battleray" :
				text = "STARSHIP: BATTLERAY\n\n" + 
						 	 "WEAPONS LEVELS\n" + 
							 "MISSILE (RED) INITIAL: LVL 1 - MAXIMUM: LVL 3  \n" +
							 "PLASMA (GREEN) INITIAL: LVL 2 - MAXIMUM: LVL 4  \n" +
							 "LASER (BLUE) INITIAL: LVL 1 - MAXIMUM: LVL 3";
				break;
			case "bluebird" :
				text = "STARSHIP: BLUEBIRD\n\n" +
							 "WEAPONS LEVELS\n" + 
							 "MISSILE [RED] INITIAL: LVL 1 - MAXIMUM: LVL 3  \n" +
							 "PLASMA [GREEN] INITIAL: LVL 1 - MAXIMUM: LVL 3  \n" +
							 "LASER [BLUE] INITIAL: LVL 2 - MAXIMUM: LVL 4";
				break;
			default :
				text = "STARSHIP: LASERMARK\n\n" +
							 "WEAPONS LEVELS\n" + 
							 "MISSILE [RED] INITIAL: LVL 2 - MAXIMUM: LVL 4  \n" +
							 "PLASMA [GREEN] INITIAL: LVL 1 - MAXIMUM: LVL 3  \n" +
							 "LASER [BLUE] INITIAL: LVL 1 - MAXIMUM: LVL 3";
				break;
		}		
		// lingua portuguesa
		else 
			switch (str) {
				case "exit" :
					text = "SAIR";
					break;
				case "select" :
					text = "SELECIONAR";
					break;
				case "battleray" :
					text = "NAVE: BATTLERAY\n\n" +
								 "   ARMAMENTO\n" +
							 "MISSIL (RED) INICIAL: LVL 1 - MAXIMO: LVL 3\n" +
							 "PLASMA (GREEN) INICIAL: LVL 2 - MAXIMO: LVL 4\n" +
							 "LASER (BLUE) INICIAL: LVL 1 - MAXIMO: LVL 3\n";
					break;
				case "bluebird" :
					text = "NAVE: BLUEBIRD\n\n" +
								 "   ARMAMENTO\n" +
							 "MISSIL (RED) INICIAL: LVL 1 - MAXIMO: LVL 3\n" +
							 "PLASMA (GREEN) INICIAL: LVL 1 - MAXIMO: LVL 3\n" +
							 "LASER (BLUE) INICIAL: LVL 2 - MAXIMO: LVL 4\n";
					break;
				default :
					text = "NAVE: LASERMARK\n\n" +
					 			"   ARMAMENTO\n" +
							 "MISSIL (RED) INICIAL: LVL 2 - MAXIMO: LVL 4\n" +
							 "PLASMA (GREEN) INICIAL: LVL 1 - MAXIMO: LVL 3\n" +
							 "LASER (BLUE) INICIAL: LVL 1 - MAXIMO: LVL 3\n";
					break;
			}
		return text;	
	}
	
	public virtual void  Main (){}
}
