/*
 * Per-scene controller that, on Start, finds the shared DadosSys on "Sistema", this object's
 * LoadLevel and the scene camera. It caches the screen ratio, registers the level name with
 * DadosSys and mutes or unmutes effects and music from its settings. It then starts
 * SetLevelPermission, which either times the logo scene's fade and move to "StartWindow" or raises
 * the stored unlocked-stage number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DadosLevel : MonoBehaviour {
    public string levelName;

    private DadosSys mySys;
    private LoadLevel myLoadLevel;
    private Camera mainCamera;
    private float screenRatio;

    public virtual void Start() {
        // Start throws if "Sistema" or "Cenario/Main Camera" is missing from the scene, since
        // GetComponent is called on the Find result.
        mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
        myLoadLevel = (LoadLevel)GetComponent(typeof(LoadLevel));
        mainCamera = (Camera)GameObject.Find("Cenario/Main Camera").GetComponent(typeof(Camera));

        screenRatio = ScreenRes();

        if (levelName != string.Empty) {
            mySys.SetLevel(levelName);
            Debug.Log("Level Name: " + levelName);

        }

        // The effects setting controls this object's AudioSource, and the checks skip muting when
        // none is attached.
        if (!mySys.IsFxOn()) {
            if (audio) audio.mute = true;
        } else {
            if (audio) audio.mute = false;
        }

        // Music is taken to play from the camera's AudioSource, so the music setting mutes that
        // one.
        if (!mySys.IsMusicOn()) {
            if (mainCamera.audio) mainCamera.audio.mute = true;
        } else {
            if (mainCamera.audio) mainCamera.audio.mute = false;
        }

        StartCoroutine(SetLevelPermission());


    }

    public virtual void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
    }

    public virtual IEnumerator GameOver() {
        // Lives equal to zero still play on; only a negative count waits 2 seconds and loads
        // "GameOver".
        if (mySys.GetLives() < 0) {
            yield return new WaitForSeconds(2);
            myLoadLevel.goNext("GameOver");
        }
    }

    public virtual IEnumerator SetLevelPermission() {
        // The logo shows for 2 s, FadeOut runs, and after 2 more seconds "StartWindow" loads.
        if (levelName == "StartLogo") {
            yield return new WaitForSeconds(2);
            myLoadLevel.FadeOut();

            yield return new WaitForSeconds(2);
            myLoadLevel.goNext("StartWindow");

        } else if (levelName == "Stage2") {
            // Permission only rises: with 5 stored, Stage2 keeps 5, while a stored 1 becomes 2.
            if (mySys.GetLevelPermission() < 2) mySys.SetLevelPermission(2);
        } else if (levelName == "Stage3") {
            if (mySys.GetLevelPermission() < 3) mySys.SetLevelPermission(3);
        } else if (levelName == "Stage4") {
            if (mySys.GetLevelPermission() < 4) mySys.SetLevelPermission(4);
        } else if (levelName == "Stage5") {
            if (mySys.GetLevelPermission() < 5) mySys.SetLevelPermission(5);
        } else if (levelName == "Stage6") {
            if (mySys.GetLevelPermission() < 6) mySys.SetLevelPermission(6);
        } else if (levelName == "Stage7") {
            if (mySys.GetLevelPermission() < 7) mySys.SetLevelPermission(7);
        } else if (levelName == "Stage8") {
            if (mySys.GetLevelPermission() < 8) mySys.SetLevelPermission(8);
        } else if (levelName == "Stage9") {
            if (mySys.GetLevelPermission() < 9) mySys.SetLevelPermission(9);
        } else if (levelName == "Stage10") {
            if (mySys.GetLevelPermission() < 10) mySys.SetLevelPermission(10);
        }
    }

    public virtual float ScreenRes() {
        float height = Screen.height;
        float width = Screen.width;
        // Both operands are float, so 1080 / 1920 gives 0.5625 rather than integer 0.
        float ratio = height / width;
        screenRatio = ratio;
        Debug.Log(Screen.height + " x " + Screen.width + " actual aspect ratio = " + screenRatio);
        return screenRatio;
    }

    public virtual float GetScreenRatio() {
        return screenRatio;
    }

    public virtual void Main() {

    }
}
