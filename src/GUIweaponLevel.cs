/*
 * Each frame sets a weapon-level icon from DadosSys, with the parent's name choosing the colour:
 * PowerRed, PowerBlue, or green for any other name. The icon is full size at alpha 0.5 when that
 * colour is the current weapon type, otherwise scaled to 0.7 at alpha 0.1.
 */
using UnityEngine;

[System.Serializable]
public class GUIweaponLevel : MonoBehaviour {
	public Texture2D[] textures;
	private DadosSys mySys;
	private GUITexture myGUITex;
	
	public virtual void Start() {
		mySys = (DadosSys) GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		myGUITex = (GUITexture) GetComponent(typeof(GUITexture));
	}
	
	public virtual void Update() {
		int level = 1;
		// Skips the frame when no DadosSys was found or it has been destroyed.
		if (!mySys) {
			return;
		}
		string guiName = transform.parent.gameObject.name;
		if (guiName == "PowerRed") {
			level = mySys.GetRedLevel();
			if (mySys.GetWeaponType() == EnumWeaponType.Red) {
				gameObject.transform.localScale = new Vector3(1,1,1);
				Color color = myGUITex.color;
				color.a = 0.5f;
				myGUITex.color = color;
			}
			else {
				gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
				Color color = myGUITex.color;
				color.a = 0.1f;
				myGUITex.color = color;
			}
		}
		else if (guiName == "PowerBlue") {
			level = mySys.GetBlueLevel();
			if (mySys.GetWeaponType() == EnumWeaponType.Blue) {
				gameObject.transform.localScale = new Vector3(1,1,1);
				Color color = myGUITex.color;
				color.a = 0.5f;
				myGUITex.color = color;
			}
			else {
				gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
				Color color = myGUITex.color;
				color.a = 0.1f;
				myGUITex.color = color;
			}
		}
		else {
			level = mySys.GetGreenLevel();
			if (mySys.GetWeaponType() == EnumWeaponType.Green) {
				gameObject.transform.localScale = new Vector3(1,1,1);
				Color color = myGUITex.color;
				color.a = 0.5f;
				myGUITex.color = color;
			}
			else {
				gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
				Color color = myGUITex.color;
				color.a = 0.1f;
				myGUITex.color = color;
			}
		}
		// Maps the raw level to a texture slot: exactly 400 gives 4, below 200 gives 1, 200 to 299
		// gives 2, anything else gives 3; for example, 250 picks textures[1].
		if (level == 400) {
			level = 4;
		}
		else if (level < 200) {
			level = 1;
		}
		else if (level < 300) {
			level = 2;
		}
		else {
			level = 3;
		}
		((GUITexture) GetComponent(typeof(GUITexture))).texture = textures[level - 1];
	}
}
