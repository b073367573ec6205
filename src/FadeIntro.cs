/*
 * Draws a full-screen black overlay each GUI pass and moves its alpha toward 1 while blackOn is
 * set, or toward 0 otherwise. Callers switch direction with setBlackOn or set alpha directly with
 * setAlpha.
 */
using UnityEngine;

[System.Serializable]
public class FadeIntro : MonoBehaviour {

public Texture2D blackTexture ;


private float alphaFadeValue;
private bool blackOn;

public void OnGUI(){	
	GUI.depth = -1;	//jogando o que for desenhar na frente de todos os componentes
	GUI.color = new Color(0,0,0,alphaFadeValue);
	GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blackTexture);		
}


public void Update () {
	// Alpha changes by half of deltaTime per frame, about two seconds for a full fade; the bound
	// is checked before the step, so it can end slightly past 0 or 1.
	if (!blackOn && alphaFadeValue >= 0) alphaFadeValue -= Mathf.Clamp01(Time.deltaTime / 2);
	if (blackOn && alphaFadeValue <= 1) alphaFadeValue += Mathf.Clamp01(Time.deltaTime / 2);		
}

public void setBlackOn(bool bo){
	blackOn = bo;
}

public bool getBlackOn(){
	return blackOn;
}

/// <summary>
/// Input is clamped to the range 0 to 1.
/// </summary>
public void setAlpha(float i){
	if (i > 1) i = 1;
	if (i < 0) i = 0;
	alphaFadeValue = i;	
}

public float getAlpha(){
	return (alphaFadeValue);
}
}
