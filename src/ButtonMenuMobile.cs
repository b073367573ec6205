/*
 * Turns touches on this object's GUITexture into an on/off flag, refreshed each frame in Update
 * and read by other code through isActived.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonMenuMobile : MonoBehaviour
{
	private GUITexture myTex;
	private bool actived;
	
	public virtual void Start ()
	{
		myTex = (GUITexture)this.GetComponent(typeof(GUITexture));
		actived = false;
	}
	
	public virtual void Update ()
	{
		// Every touch overwrites the flag, so the last touch in the array decides; with no touches
		// the flag keeps its previous value.
		for(int i=0;i<Input.touches.Length;i++){
			if(myTex.HitTest(Input.touches[i].position)){
				if(Input.touches[i].phase == TouchPhase.Began || Input.touches[i].phase == TouchPhase.Stationary)
					setActived(true);
				}
			else
				setActived(false);
			
			if(Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
				setActived(false);
		}
	}
	
	public  virtual void setActived (bool b)
	{
		actived = b;
	}
	
	public  virtual bool isActived ()
	{
		return actived;
	}
}
