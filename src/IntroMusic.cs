/*
 * Enables the AudioSource on "Sistema/IntroMusic" when the level name from "FaseDados" is not one
 * of Stage1 to Stage10.
 */
using UnityEngine;

[System.Serializable]
public class IntroMusic : MonoBehaviour {

private Transform introMusic;
private DadosLevel dadosLevel;

public void Start () {
	dadosLevel = GameObject.Find("FaseDados").GetComponent(typeof(DadosLevel)) as DadosLevel;
	introMusic = GameObject.Find("Sistema/IntroMusic").transform;
	
	// A missing DadosLevel component makes the test false, so the music stays as it is.
	if (dadosLevel) if (dadosLevel.levelName != "Stage1" &&
						dadosLevel.levelName != "Stage2" &&
						dadosLevel.levelName != "Stage3" &&
						dadosLevel.levelName != "Stage4" &&
						dadosLevel.levelName != "Stage5" &&
						dadosLevel.levelName != "Stage6" &&
						dadosLevel.levelName != "Stage7" &&
						dadosLevel.levelName != "Stage8" &&
						dadosLevel.levelName != "Stage9" &&
						dadosLevel.levelName != "Stage10") {
		(introMusic.gameObject.GetComponent(typeof(AudioSource)) as AudioSource).enabled = true;
		introMusic = transform;						
						}	
}
}
