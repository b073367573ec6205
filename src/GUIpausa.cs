/*
 * Shows a pause menu during play. Update opens it on the Pause button by freezing time and freeing
 * the cursor, and OnGUI draws the box and buttons only while showMe is set. Continue undoes the
 * freeze, and the other two buttons either restart through LoadLevel or fade out and load another
 * scene. The tutorial level gets its own labels and exits to the start screen, and GetText
 * supplies every label in English or Portuguese.
 */
using System;  
using UnityEngine;
[Serializable]
public class GUIpausa : MonoBehaviour
{
    public UnityEngine.GUISkin menus;

    private LoadLevel myLoadLevel;

    private DadosSys mySys;

    /// <summary>
    /// Whether the menu is drawn; PauseGame and SetShowMe also change it from outside OnGUI.
    /// </summary>
    private bool showMe;

    public GUIpausa()
    {
    }

    public virtual void Start()
    {
        this.mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
        this.myLoadLevel = (LoadLevel)GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel));
        this.showMe = false;
        // Play starts with the cursor locked and time running.
        Screen.lockCursor = true;
        Time.timeScale = 1f;
    }

    public virtual void OnGUI()
    {
        GUI.skin = this.menus;
        if (this.showMe)
        {
            // Box and buttons are centred by fixed pixel offsets. On an 800x480 screen the box
            // spans x 250 to 550 and y 90 to 350, and the buttons start at y 160, 220 and 280, 60
            // px apart with 10 px gaps.
            GUI.Box(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 150, 300, 260), this.GetText("pause"));
            if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 80, 200, 50), this.GetText("continue")))
            {
                this.showMe = false;
                Screen.lockCursor = true;
                Time.timeScale = 1f;
            }
            // Compared as an exact string, so only a level named "Tutorial" gets the restart and
            // start-screen buttons.
            if (this.mySys.GetLevel() != ("Tutorial"))
            {
                if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 20, 200, 50), this.GetText("try")))
                {
                    this.myLoadLevel.ReTry();
                }
                if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 40, 200, 50), this.GetText("giveup")))
                {
                    // Time scale is set back to 1 before leaving, because it carries over between
                    // scenes and the next scene would otherwise start frozen.
                    this.showMe = false;
                    Screen.lockCursor = false;
                    Time.timeScale = 1f;
                    this.myLoadLevel.FadeOut();
                    this.myLoadLevel.goNext("Recordes");
                }
            }
            else
            {
                if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 20, 200, 50), this.GetText("restart")))
                {
                    this.myLoadLevel.ReTry();
                }
                if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 40, 200, 50), this.GetText("start")))
                {
                    this.showMe = false;
                    Screen.lockCursor = false;
                    Time.timeScale = 1f;
                    this.myLoadLevel.FadeOut();
                    this.myLoadLevel.goNext("StartWindow");
                }
            }
        }
    }

    public virtual void Update()
    {
        // Opens only while time is running, so a second press while paused does nothing. It also
        // needs a non-mobile version and LoadLevel not locking pause.
        if (Input.GetButtonDown("Pause") && !(Time.timeScale <= 0f) && !this.mySys.IsMobileVersion() && !this.myLoadLevel.GetLockPause())
        {
            this.PauseGame();
        }
    }

    /// <summary>
    /// Public so other code can pause; a time scale of 0 stops scaled time until Continue or an
    /// exit sets it back to 1.
    /// </summary>
    public virtual void PauseGame()
    {
        this.showMe = true;
        Screen.lockCursor = false;
        Time.timeScale = 0f;
    }

    public virtual void SetShowMe(bool b)
    {
        this.showMe = b;
    }

    /// <summary>
    /// Any key not listed, such as "pause" from OnGUI, gets the title text, whose leading line
    /// breaks push it down inside the box.
    /// </summary>
    public virtual string GetText(string str)
    {
        string strg = null;
        if (this.mySys.GetLanguage() == EnumLanguage.englishUSA)
        {
            if (str == ("try"))
            {
                strg = "TRY AGAIN";
            }
            else
            {
                if (str == ("giveup"))
                {
                    strg = "GIVE UP";
                }
                else
                {
                    if (str == ("continue"))
                    {
                        strg = "CONTINUE";
                    }
                    else
                    {
                        if (str == ("start"))
                        {
                            strg = "START SCREEN";
                        }
                        else
                        {
                            if (str == ("restart"))
                            {
                                strg = "RESTART";
                            }
                            else
                            {
                                strg = "\n\nPAUSE";
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (str == ("try"))
            {
                strg = "TENTAR NOVAMENTE";
            }
            else
            {
                if (str == ("giveup"))
                {
                    strg = "DESISTIR";
                }
                else
                {
                    if (str == ("continue"))
                    {
                        strg = "CONTINUAR";
                    }
                    else
                    {
                        if (str == ("start"))
                        {
                            strg = "TELA INICIAL";
                        }
                        else
                        {
                            if (str == ("restart"))
                            {
                                strg = "REINICIAR";
                            }
                            else
                            {
                                strg = "\n\nPAUSA";
                            }
                        }
                    }
                }
            }
        }
        return strg;
    }

    public virtual void Main()
    {

    }

}
