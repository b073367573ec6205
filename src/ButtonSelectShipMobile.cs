/*
 * Runs the touch version of the ship choice: a lifted finger is raycast from the main camera into
 * three 3D button objects, and a hit on a newly chosen one sets selected, plays a sound and swaps
 * all three button textures. SetTexture then writes the matching ship id to DadosSys, and
 * FullPilotImage shows that ship's pilot portrait and model. Update does nothing while
 * GUIselectShip reports a warning or after SetOnce(true).
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonSelectShipMobile : MonoBehaviour
{
	/// <summary>
	/// Holds six textures used in pairs: button 0 shows index 1 when chosen and 0 otherwise, button
	/// 1 shows 3 or 2, and button 2 shows 5 or 4.
	/// </summary>
	public Texture2D[] textures;
	public GameObject[] buttons;
	private string myShipID;
	private int selected;
	
	private ShipSounds mySounds;
	private DadosSys mySys;
	private GUIselectShip guiSelectShip;
	
	//PilotImages
	private Renderer fullLand;
	private Renderer fullBork;
	private Renderer fullMerien;
	
	//ShipImages
	private Renderer shipLand;
	private Renderer shipMerien;
	private Renderer shipBork;
	
	//does it called once?
	private bool once;
	
	public virtual void Start ()
	{
		mySounds = (ShipSounds)GameObject.Find("FaseDados").GetComponent(typeof(ShipSounds));
		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		guiSelectShip = (GUIselectShip)GameObject.Find("FaseDados").GetComponent(typeof(GUIselectShip));
		once = false;
		//Carregando texturas dos botoes - bar, blue, blsck
		buttons[0].renderer.material.mainTexture = textures[1];
		buttons[1].renderer.material.mainTexture = textures[2];
		buttons[2].renderer.material.mainTexture = textures[4];
		//Opcao inicial setada
		selected = 3;
		//Buscando objetos no jogo
		//FullPilot
		fullLand = GameObject.Find("/FullLandford/Image").GetComponent<Renderer>();
		fullMerien = GameObject.Find("/FullMerien/Image").GetComponent<Renderer>();
		fullBork = GameObject.Find("/FullBork/Image").GetComponent<Renderer>();
		//ImageShip
		shipLand = GameObject.Find("/Ships/battleray-IV5/Modelo").GetComponent<Renderer>();
		shipMerien = GameObject.Find("/Ships/bluebird-TW7/Modelo").GetComponent<Renderer>();
		shipBork = GameObject.Find("/Ships/lasermark-FC8/Modelo").GetComponent<Renderer>();
		// selected starts at 3, which matches no case, so this first call takes the default branch
		// and picks battleray while button 0 already shows its chosen texture; a first tap on
		// button 0 still counts as a change and plays the sound.
		SetTexture();
	}
	
	public virtual void Update ()
	{
		if(once || guiSelectShip.GetWarningOn())
			return;
		
		for(int i=0;i<Input.touches.Length;i++){
			Ray ray = 
			(Camera.main.ScreenPointToRay(Input.touches[i].position));
			RaycastHit hit = new RaycastHit();
			
			// Only a finger leaving the screen picks a button, so sliding across buttons changes
			// nothing until release.
			if(Input.touches[i].phase == TouchPhase.Ended){
				if(Physics.Raycast(ray,out hit)){
					if(hit.transform.gameObject.name == buttons[0].name){
						if(selected!=0){
							selected = 0;
							mySounds.PlayMe(0,0.5F);
							buttons[0].renderer.material.mainTexture = textures[1];
							buttons[1].renderer.material.mainTexture = textures[2];
							buttons[2].renderer.material.mainTexture = textures[4];
						}
					}else{
						if(hit.transform.gameObject.name == buttons[1].name){
							if(selected!=1){
								selected = 1;
								mySounds.PlayMe(0,0.5F);
								buttons[0].renderer.material.mainTexture = textures[0];
								buttons[1].renderer.material.mainTexture = textures[3];
								buttons[2].renderer.material.mainTexture = textures[4];
							}
						}else{
							if(hit.transform.gameObject.name == buttons[2].name)
								if(selected!=2){
									selected = 2;
									mySounds.PlayMe(0,0.5F);
									buttons[0].renderer.material.mainTexture = textures[0];
									buttons[1].renderer.material.mainTexture = textures[2];
									buttons[2].renderer.material.mainTexture = textures[5];
								}
						}
					}
					// This runs after any raycast hit, even on an object that is not a button, and
					// writes the ship for the current selected value to DadosSys again.
					SetTexture();
				}
			}
		}
	}
	
	
	public  virtual void SetTexture ()
	{
		switch(selected)
		{
		default:
			mySys.SetPlayerShip("battleray");
			myShipID = "battleray";
			break;
		case 1:
			mySys.SetPlayerShip("bluebird");
			myShipID = "bluebird";
			break;
		case 2:
			mySys.SetPlayerShip("lasermark");
			myShipID = "lasermark";
			break;
		}
		FullPilotImage();
	}
	
	/// <summary>
	/// Any ship id other than battleray or bluebird falls to the last branch, showing the Bork
	/// portrait and lasermark model.
	/// </summary>
	public  virtual void FullPilotImage ()
	{
		if(mySys.GetPlayerShip() == "battleray"){
			fullLand.enabled = true;
			fullBork.enabled = false;
			fullMerien.enabled = false;
			
			shipLand.enabled = true;
			shipBork.enabled = false;
			shipMerien.enabled = false;
		}else{
			if(mySys.GetPlayerShip() == "bluebird"){
				fullLand.enabled = false;
				fullBork.enabled = false;
				fullMerien.enabled = true;
				
				shipLand.enabled = false;
				shipBork.enabled = false;
				shipMerien.enabled = true;
			}else{
				fullLand.enabled = false;
				fullBork.enabled = true;
				fullMerien.enabled = false;
				
				shipLand.enabled = false;
				shipBork.enabled = true;
				shipMerien.enabled = false;
			}
		}
	}
	
	public  virtual void SetOnce (bool b)
	{
		once = b;
	}
}
