/*
 * Turns touches on this object's GUITexture into a pressed flag read through isActived, and tints
 * the button lighter while it is pressed. An object named Fire shows the charge texture from Start
 * and keeps its tint, and setCharge swaps it between the charge and auto textures.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonMoveShipMobile : MonoBehaviour
{
	private GUITexture myTex;
	private bool actived;
	public Texture2D chargeTex;
	public Texture2D autoTex;
	
	public virtual void Start ()
	{
		myTex = (GUITexture)this.GetComponent(typeof(GUITexture));
		actived = false;
		myTex.color = new Color(0.235F,0.43F,1,0.5F);
		
		if(gameObject.name == "Fire")
			setCharge(true);
	}
	
	public virtual void Update ()
	{
		for(int i=0;i<Input.touches.Length;i++){
			if(myTex.HitTest(Input.touches[i].position)){
				if(Input.touches[i].phase == TouchPhase.Began){
					setActived(true);
					if(gameObject.name != "Fire")
						myTex.color = new Color(0.35F,0.51F,1,0.5F);
				}
				// For Fire only Began sets the flag, so a held Fire touch leaves it as it was
				// until the touch ends or another touch misses the button.
				if(Input.touches[i].phase == TouchPhase.Stationary && gameObject.name != "Fire")
					setActived(true);
				}
			else
				setActived(false);
			
			if(Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled){
				setActived(false);
				if(gameObject.name != "Fire")
					myTex.color = new Color(0.235F,0.43F,1,0.5F);
			}
		}
	}
	
	public  virtual void setActived (bool b)
	{
		actived = b;
	}
	
	public  virtual void setCharge (bool b)
	{
		if(b){
			myTex.texture = chargeTex;
			myTex.color = new Color(0.37F,0.5F,0.5F,0.5F);
		}else{
			myTex.texture = autoTex;
			myTex.color = new Color(0.235F,0.43F,1,0.5F);
		}
	}
	
	public  virtual bool isActived ()
	{
		return actived;
	}
}
