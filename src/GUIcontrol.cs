/*
 * Draws on-screen arrow and fire buttons with immediate-mode GUI and stores their state on each
 * OnGUI pass, for other code to poll through the getters. It turns itself off when DadosSys does
 * not report the mobile version. The direction vector holds the horizontal value in x and the
 * vertical value in z, with y always zero.
 */
using UnityEngine;

[System.Serializable]

public class GUIcontrol : MonoBehaviour{
	
	private  Vector3  direction  ;
	private  bool  shooting  ;
	
	private  float  verticalButton  ;
	private  float  horizontalButton  ;

	
	
	public GUISkin menus;


	public virtual void Start(){
		DadosSys mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		if(!mySys.IsMobileVersion()){
			this.enabled =false;
		}
	
		Screen.lockCursor  = false ;
		shooting  = false ;
	
	}
	
	public virtual void OnGUI(){


		GUI.skin = menus;


		GUI.Box(new Rect(20,Screen.height-220,440,200),string.Empty );
	
		
		// RepeatButton is true on every pass while held. The else-if lets UP win over DOWN, so
		// verticalButton is exactly 1, -1 or 0. RIGHT and LEFT below follow the same rule.
		if(GUI.RepeatButton(new Rect(85,Screen.height-220,70,65),"UP")){
			verticalButton=1;
		}else if(GUI.RepeatButton(new Rect(85,Screen.height-85,70,65),"DOWN")){
			verticalButton=-1;
		}else{
			verticalButton=0;
		}
		
		if(GUI.RepeatButton(new Rect(155,Screen.height-155,65,70),"RIGHT")){
			horizontalButton=1;
		}else if (GUI.RepeatButton(new Rect(20,Screen.height-155,65,70),"LEFT")){
			horizontalButton=-1;
		}else{
			horizontalButton=0;
		}
		


		if(GUI.RepeatButton(new Rect(240,Screen.height-155,200,70),"FIRE")){
			shooting = true;
		}else{
			shooting = false;
		}

		// Holding UP and LEFT, for example, gives (-1, 0, 1).
		direction =   new Vector3(horizontalButton,0,verticalButton);

	}
	
	public virtual Vector3 getDirection(){
		return direction;
	}
	
	public virtual float getVertical(){
		return verticalButton;
	}
	
	public virtual float getHorizontal(){
		return horizontalButton;
	}
	
	public virtual bool isShooting(){
		return shooting;
	}
	
	public void Main() {}
}
