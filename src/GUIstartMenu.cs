/*
 * Main menu drawn with immediate-mode GUI, where showMe, showLoad and showOptions select which
 * panels OnGUI draws each frame. Start caches DadosSys, LoadLevel and the intro music source, then
 * ConfigMe shows the loading box for 1.5 seconds before the buttons. Every panel switch goes
 * through setShowMe, which a frame later reloads the fx, music and name values from PlayerPrefs
 * and DadosSys and syncs the music source. The options panel pushes toggle changes to DadosSys at
 * once, and Done commits all three settings. goNext fades out and loads a scene after two seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUIstartMenu : MonoBehaviour {
	public GUISkin menus;
	public AudioClip menuBip;
	private bool showMe = false;
	private bool showLoad = false;
	private bool showOptions = false;
	private DadosSys mySys;
	private LoadLevel load;
	/// <summary>
	/// Each setting is kept in a pair: the toggle's value this frame and the last value seen, so a
	/// mismatch in OnGUI means the user just clicked it.
	/// </summary>
	private bool fxOn;
	private bool fxOnNew;
	private bool musicOn;
	private bool musicOnNew;
	private string userName;
	private AudioSource mainAudio;
	
	public virtual void Start() {
		mySys = (DadosSys) GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		load = (LoadLevel) GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel));
		mainAudio = (AudioSource) GameObject.Find("Sistema/IntroMusic").GetComponent(typeof(AudioSource));
		StartCoroutine(ConfigMe());
	}
	
	public virtual IEnumerator ConfigMe() {
		StartCoroutine(setShowMe(false));
		showOptions = false;
		showLoad = true;
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(setShowMe(true));
	}
	
	public virtual void OnGUI() {
		GUI.skin = menus;
		if (showMe) {
			// On mobile the box is shorter and no quit button is drawn; on other platforms the
			// extra 40 pixels hold the quit button.
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				GUI.Box(new Rect(Screen.width - 185,Screen.height - 220,150,140),string.Empty);
			}
			else {
				GUI.Box(new Rect(Screen.width - 185,Screen.height - 220,150,180),string.Empty);
				if (GUI.Button(new Rect(Screen.width - 180,Screen.height - 40,140,35),GetText("exit"))) {
					Application.Quit();
				}
			}
			if (GUI.Button(new Rect(Screen.width - 180,Screen.height - 210,140,35),GetText("start"))) {
				StartCoroutine(goNext("Opening"));
			}
			if (GUI.Button(new Rect(Screen.width - 180,Screen.height - 170,140,35),GetText("social"))) {
				StartCoroutine(goNext("RedesSociais"));
			}
			if (GUI.Button(new Rect(Screen.width - 180,Screen.height - 130,140,35),GetText("credits"))) {
				((DadosSys) GameObject.Find("Sistema").GetComponent(typeof(DadosSys))).SetPlayerShip("battleray");
				StartCoroutine(goNext("Credits"));
			}
			if (GUI.Button(new Rect(Screen.width - 180,Screen.height - 90,140,35),"Config")) {
				showOptions = true;
				// The deferred setShowMe(false) reloads the stored settings, so the options panel
				// opens with saved values.
				StartCoroutine(setShowMe(false));
				showLoad = false;
				PlaySound(0.8f);
			}
		}
		if (showLoad) {
			GUI.Box(new Rect(Screen.width - 180,Screen.height - 220,140,140),string.Empty);
			GUI.Box(new Rect(Screen.width - 170,Screen.height - 170,120,35),"Loading...");
		}
		if (showOptions) {
			GUI.Box(new Rect(0,(Screen.height * 0.5f) - 125,Screen.width,300),"CONFIG","optionBox");
			if (GUI.Button(new Rect(Screen.width * 0.075f,(Screen.height * 0.5f) + 180,100,40),GetText("done"))) {
				PlaySound(0.8f);
				// Done writes the name and both toggles to DadosSys, then setShowMe(true) closes
				// options and loading on the next frame.
				mySys.SetUserName(userName);
				mySys.SetFxOn(fxOn);
				mySys.SetMusicOn(musicOn);
				StartCoroutine(setShowMe(true));
			}
			GUI.Box(new Rect((Screen.width * 0.5f) - 85,(Screen.height * 0.5f) - 60,120,40),"Sound FX","optionBox");
			GUI.Box(new Rect((Screen.width * 0.5f) - 85,(Screen.height * 0.5f),120,40),"Music","optionBox");
			fxOn = GUI.Toggle(new Rect((Screen.width * 0.5f) - 140,(Screen.height * 0.5f) - 60,40,40),fxOn,string.Empty);
			// A change is written to DadosSys at once, and setShowMe(false) re-reads PlayerPrefs
			// next frame while keeping the buttons hidden.
			if (fxOnNew != fxOn) {
				if (fxOn == true) {
					mySys.SetFxOn(true);
					StartCoroutine(setShowMe(false));
				}
				else {
					mySys.SetFxOn(false);
					StartCoroutine(setShowMe(false));
				}
				fxOnNew = fxOn;
			}
			musicOn = GUI.Toggle(new Rect((Screen.width * 0.5f) - 140,Screen.height * 0.5f,40,40),musicOn,string.Empty);
			if (musicOnNew != musicOn) {
				if (musicOn == true) {
					mySys.SetMusicOn(true);
					StartCoroutine(setShowMe(false));
					// Plays only if the source is already enabled; setShowMe then enables it from
					// musicOn on the next frame.
					if (mainAudio.enabled && !(mainAudio.isPlaying)) {
						mainAudio.Play();
					}
				}
				else {
					mySys.SetMusicOn(false);
					StartCoroutine(setShowMe(false));
				}
				musicOnNew = musicOn;
			}
			if (GUI.Button(new Rect((Screen.width * 0.5f) + 50,(Screen.height * 0.5f) - 60,100,40),GetText("eng"))) {
				PlaySound(0.8f);
				mySys.SetLanguage(EnumLanguage.englishUSA);
			}
			if (GUI.Button(new Rect((Screen.width * 0.5f) + 50,(Screen.height * 0.5f),100,40),GetText("pt"))) {
				PlaySound(0.8f);
				mySys.SetLanguage(EnumLanguage.portugueseBRAZIL);
			}
			GUI.Box(new Rect((Screen.width * 0.5f) - 80,(Screen.height * 0.5f) + 70,160,40),"Pilot Name","optionBox");
			GUILayout.BeginArea(new Rect((Screen.width * 0.5f) - 100,(Screen.height * 0.5f) + 120,200,60));
			// The field accepts at most 25 characters; the name reaches DadosSys only when Done is
			// pressed.
			userName = GUILayout.TextField(userName,25);
			GUILayout.EndArea();
		}
	}
	
	/// <summary>
	/// Hides the buttons and shows loading so nothing else can be clicked, and waits two seconds
	/// for the fade before loading the scene.
	/// </summary>
	public virtual IEnumerator goNext(string scene) {
		PlaySound(0.8f);
		showMe = false;
		showLoad = true;
		load.FadeOut();
		yield return new WaitForSeconds(2);
		load.goNext(scene);
	}
	
	public virtual IEnumerator setShowMe(bool b) {
		// The first yield defers the change by one frame, so the flags do not change inside the
		// OnGUI pass that started the coroutine.
		yield return null;
		showMe = b;
		// If a key is absent the fields keep their current values.
		if (PlayerPrefs.HasKey("fxOn")) {
			if (PlayerPrefs.GetInt("fxOn") == 1) {
				fxOn = true;
				fxOnNew = true;
			}
			else {
				fxOn = false;
				fxOnNew = false;
			}
		}
		if (PlayerPrefs.HasKey("musicOn")) {
			if (PlayerPrefs.GetInt("musicOn") == 1) {
				musicOn = true;
				musicOnNew = true;
			}
			else {
				musicOn = false;
				musicOnNew = false;
			}
		}
		userName = mySys.GetUserName();
		// The music source is enabled only while musicOn is true, so turning music off disables it
		// and stops playback.
		mainAudio.enabled = musicOn;
		if (musicOn == true) {
			if (!(mainAudio.isPlaying)) {
				mainAudio.Play();
			}
		}
		// Only true closes options and loading; false leaves those flags as the caller set them.
		if (b == true) {
			showOptions = false;
			showLoad = false;
		}
	}
	
	public virtual void PlaySound(float vol) {
		// No sound at all when DadosSys reports effects off.
		if (!mySys.IsFxOn()) {
			return;
		}
		audio.clip = menuBip;
		audio.volume = vol;
		audio.Play();
	}
	
	/// <summary>
	/// Any key not listed, including credits, falls to the default credits label, and every
	/// language other than englishUSA uses the Portuguese texts.
	/// </summary>
	public virtual string GetText(string str) {
		string final;
		if (mySys.GetLanguage() == EnumLanguage.englishUSA) {
			switch (str) {
			case "exit": {
				final = "QUIT";
				break;
			}
			case "start": {
				final = "START GAME";
				break;
			}
			case "social": {
				final = "NETWORK POINTS";
				break;
			}
			case "eng": {
				final = "English";
				break;
			}
			case "pt": {
				final = "Portuguese";
				break;
			}
			case "done": {
				final = "Done";
				break;
			}
			default: {
				final = "CREDITS";
				break;
			}
			}
		}
		else {
			switch (str) {
			case "exit": {
				final = "SAIR";
				break;
			}
			case "start": {
				final = "INICIAR";
				break;
			}
			case "social": {
				final = "NETWORK POINTS";
				break;
			}
			case "eng": {
				final = "Inglês";
				break;
			}
			case "pt": {
				final = "Português";
				break;
			}
			case "done": {
				final = "Confirmar";
				break;
			}
			default: {
				final = "CRÉDITOS";
				break;
			}
			}
		}
		return final;
	}
}
