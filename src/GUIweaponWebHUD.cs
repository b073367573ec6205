/*
 * Each frame writes one weapon colour's energy into this object's GUIText, with the colour chosen
 * once in Start from the parent's name.
 */
using UnityEngine;

[System.Serializable]
public class GUIweaponWebHUD : MonoBehaviour {
	private DadosSys mySys;
	private string guiName;
	
	public virtual void Start() {
		mySys = (DadosSys) GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		guiName = transform.parent.gameObject.name;
	}
	
	public virtual void Update() {
		int level = 1;
		string str = null;
		switch (guiName) {
		case "GUIlvlRed": {
			level = mySys.GetRedLevel();
			break;
		}
		case "GUIlvlBlue": {
			level = mySys.GetBlueLevel();
			break;
		}
		default: {
			level = mySys.GetGreenLevel();
			break;
		}
		}
		// Within each hundred band the remainder is the percent shown, so 250 gives Energy: 50%
		// and 150 also gives 50%.
		if (level >= 400) {
			level = 400;
			str = "Energy: MAX";
		}
		else if (level < 200) {
			level += -100;
			str = "Energy: " + level + "%";
		}
		else if (level < 300) {
			level += -200;
			str = "Energy: " + level + "%";
		}
		else {
			level += -300;
			str = "Energy: " + level + "%";
			// In the 300 band MAX replaces the percent when this is the red, blue or green display
			// and the ship is not lasermark, bluebird or battleray, respectively.
			if (guiName == "GUIlvlRed" && mySys.GetPlayerShip() != "lasermark" || (guiName == "GUIlvlBlue" && mySys.GetPlayerShip() != "bluebird" || guiName == "GUIlvlGreen" && mySys.GetPlayerShip() != "battleray")) {
				str = "Energy: MAX";
			}
		}
		((GUIText) GetComponent(typeof(GUIText))).text = str;
	}
}
