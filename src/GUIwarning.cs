/*
 * Full-screen message: a screen-sized box behind a centred 600-pixel button showing the text from
 * SetMessage, and clicking the button destroys this whole GameObject.
 */
using UnityEngine;

[System.Serializable]
public class GUIwarning : MonoBehaviour {
	public GUISkin menus;
	private string message;
	
	public virtual void OnGUI() {
		GUI.skin = menus;
		GUI.depth = 0;
		GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty);
		GUI.depth = -1;
		if (GUI.Button(new Rect((Screen.width / 2) - 300,(Screen.height / 2) - 20,600,40),message)) {
			Destroy(gameObject);
		}
	}
	
	public virtual void SetMessage(string mess) {
		message = mess;
	}
}
