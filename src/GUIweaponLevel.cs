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
	
	/// <summary>
	/// The parent's name picks the weapon: "PowerRed", "PowerBlue", anything else means green.
	/// </summary>
	public virtual void Update() {
		int level = default(int);
		level = 1;
		if (!((System.Boolean) mySys)) {
			return;
		}
		string guiName = transform.parent.gameObject.name;
		float v;
		Color color;
		float v1;
		Color color1;
		float v2;
		Color color2;
		float v3;
		Color color3;
		float v4;
		Color color4;
		float v5;
		Color color5;
		if (guiName == "PowerRed") {
			level = mySys.GetRedLevel();
			if (mySys.GetWeaponType() == EnumWeaponType.Red) {
				// The selected weapon is drawn at full size and alpha 0.5, the others at 0.7 scale
				// and alpha 0.1.
				gameObject.transform.localScale = new Vector3(1,1,1);
				v = 0.5f;
				color = myGUITex.color;
				float v8;
				color.a = v8 = v;
				Color v9;
				myGUITex.color = v9 = color;
			}
			else {
				gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
				v1 = 0.1f;
				color1 = myGUITex.color;
				float v10;
				color1.a = v10 = v1;
				Color v11;
				myGUITex.color = v11 = color1;
			}
		}
		else if (guiName == "PowerBlue") {
			level = mySys.GetBlueLevel();
			if (mySys.GetWeaponType() == EnumWeaponType.Blue) {
				gameObject.transform.localScale = new Vector3(1,1,1);
				v2 = 0.5f;
				color2 = myGUITex.color;
				float v12;
				color2.a = v12 = v2;
				Color v13;
				myGUITex.color = v13 = color2;
			}
			else {
				gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
				v3 = 0.1f;
				color3 = myGUITex.color;
				float v14;
				color3.a = v14 = v3;
				Color v15;
				myGUITex.color = v15 = color3;
			}
		}
		else {
			level = mySys.GetGreenLevel();
			if (mySys.GetWeaponType() == EnumWeaponType.Green) {
				gameObject.transform.localScale = new Vector3(1,1,1);
				v4 = 0.5f;
				color4 = myGUITex.color;
				float v16;
				color4.a = v16 = v4;
				Color v17;
				myGUITex.color = v17 = color4;
			}
			else {
				gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
				v5 = 0.1f;
				color5 = myGUITex.color;
				float v18;
				color5.a = v18 = v5;
				Color v19;
				myGUITex.color = v19 = color5;
			}
		}
		// Maps raw energy to a texture index: exactly 400 gives 4, under 200 gives 1, under 300
		// gives 2, the rest gives 3. For example 250 picks textures[1]. Values over 400 also give
		// 3, so textures must hold at least four entries.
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
