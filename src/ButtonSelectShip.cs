/*
 * Acts as one of three linked ship-choice buttons: a click records this button's ship id in
 * DadosSys, then this button and its two siblings redraw, the chosen one in colour and the others
 * in grey. The coloured button also shows the matching pilot portrait and ship model and hides the
 * other two of each.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonSelectShip : MonoBehaviour
{
	public Texture2D imageColor;
	public Texture2D imageBW;
	/// <summary>
	/// optionA and optionB must be the other two buttons, since a click refreshes only them and
	/// this one.
	/// </summary>
	public ButtonSelectShip optionA;
	public ButtonSelectShip optionB;
	public string myShipID;
	
	private ShipSounds mySounds;
	private DadosSys mySys;
	
	//PilotImages
	private Renderer fullLand;
	private Renderer fullBork;
	private Renderer fullMerien;
	
	//ShipImages
	private Renderer shipLand;
	private Renderer shipMerien;
	private Renderer shipBork;
	
	public virtual void Start ()
	{
		mySounds = (ShipSounds)GameObject.Find("FaseDados").GetComponent(typeof(ShipSounds));
		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		//Busca game objects corretos para alterar quando necessario
		//FullPilot
		fullLand = GameObject.Find("/FullLandford/Image").GetComponent<Renderer>();
		fullMerien = GameObject.Find("/FullMerien/Image").GetComponent<Renderer>();
		fullBork = GameObject.Find("/FullBork/Image").GetComponent<Renderer>();
		//ImageShip
		shipLand = GameObject.Find("/Ships/battleray-IV5/Modelo").GetComponent<Renderer>();
		shipMerien = GameObject.Find("/Ships/bluebird-TW7/Modelo").GetComponent<Renderer>();
		shipBork = GameObject.Find("/Ships/lasermark-FC8/Modelo").GetComponent<Renderer>();
		SetTexture();
	}
	
	public virtual void OnMouseDown ()
	{
		// The change is blocked while GetSelected on GUIselectShip returns true; clicking the ship
		// that is already chosen also does nothing, so the sound does not replay.
		bool onWarning = ((GUIselectShip)GameObject.Find("FaseDados").GetComponent(typeof(GUIselectShip))).GetSelected();
		
		if(mySys.GetPlayerShip() != myShipID && !onWarning){
			mySys.SetPlayerShip(myShipID);
			SetTexture();
			optionA.SetTexture();
			optionB.SetTexture();
			mySounds.PlayMe(0,0.5F);
		}
	}
	
	public  virtual void SetTexture ()
	{
		if(myShipID == mySys.GetPlayerShip()){
			this.guiTexture.texture = imageColor;
			FullPilotImage();
		}
		else
			this.guiTexture.texture = imageBW;
	}
	
	/// <summary>
	/// Only the coloured button calls this; any ship id other than battleray or bluebird falls to
	/// the last branch and shows the Bork portrait and lasermark model.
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
}
