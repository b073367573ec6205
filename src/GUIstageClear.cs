/*
 * Shows a stage-clear message in a 200 by 40 box centred on screen, using the text last passed to
 * SetMessage.
 */
using System;
	
[Serializable]
public class GUIstageClear : UnityEngine.MonoBehaviour
{	
	public UnityEngine.GUISkin menus;
	private string message;
	
	public virtual  void  OnGUI (){
		UnityEngine.GUI.skin = menus;
		UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width/2-100, UnityEngine.Screen.height/2-20, 200, 40), message);				
	}
	
	public virtual void SetMessage (string mess) {
		message = mess;
	}
	public virtual void  Main (){}	
}
