using UnityEngine;

[System.Serializable]
public class GUIenemyHealth : MonoBehaviour {
	
	public GUISkin guiSkin;
	
	private int curHealth;
	private int maxHealth;
	private bool isEnabled;
	
	public virtual void OnGUI () {
		if (!isEnabled) return;
		GUI.skin = guiSkin;
		// Bar width scales current over maximum health onto 212 pixels, as the radiation bar does;
		// it stays empty once health falls to zero or below.
		float barWidth = 212f * Mathf.Clamp01((float)curHealth / maxHealth);
		GUI.Box(new Rect(Screen.width * 0.5f - 106, Screen.height * 0.06f, barWidth, 23), string.Empty, "enemyHealthBar");
		GUI.Box(new Rect(Screen.width * 0.5f - 106, Screen.height * 0.06f, 212, 23), string.Empty, "enemyHealthPlate");
	}
	
	public virtual void SetCurHealth (int i) { curHealth = i; }
	
	public virtual void SetMaxHealth (int i) { maxHealth = i; }
	
	public virtual void SetIsEnabled (bool b) { isEnabled = b; }
}
