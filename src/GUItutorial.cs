/*
 * Draws the tutorial message in a 240 by 80 box centred horizontally, at a top offset that setTop
 * clamps to 0..480.
 */
using UnityEngine;

public class GUItutorial : MonoBehaviour {
	
	public GUISkin menus;
	public string texto;
	public int telaVertical;
	public int top;
	
	public GUItutorial (){
		telaVertical = 480;
	}
	
	public void  OnGUI (){
	GUI.skin = menus;
	GUI.Box(new Rect(Screen.width/2 - 120,top,240 ,80), texto);
	}

	public void  setTexto ( string t  ){
		texto = t;
	}
	
	public void  setTop ( int i  ){
		if(i<0) i = 0;
		if(i>480) i= 480;
		top = i;
	}
}
