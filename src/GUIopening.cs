/*
 * Runs a three-page intro story before ship selection. Start finds scene objects by path and fills
 * each page's TextMesh boxes from GetText and its image quads from the images array. It then shows
 * page 1 and holds input for two seconds. OnGUI draws Skip and Next: Next starts ChangePage, which
 * fades out through LoadLevel, swaps pages with SetPage and fades back in, and from page 3 it
 * leaves the same way Skip does. The canClick and backOnce flags, shared by OnGUI and the
 * coroutines, block clicks during fades and after leaving has begun.
 */
using System;  
using System.Collections;  
using System.Collections.Generic;  
using UnityEngine;
[Serializable]
public class GUIopening : MonoBehaviour
{
    /// <summary>
    /// Skin applied in OnGUI; both buttons use its style named "opening".
    /// </summary>
    public UnityEngine.GUISkin menus;

    /// <summary>
    /// Textures for the six image quads, two per page in page order; SetImages reads indices 0 to
    /// 5, so the array needs at least six entries or Start throws an index-out-of-range exception.
    /// </summary>
    public UnityEngine.Texture2D[] images;

    /// <summary>
    /// Settings component found on "Sistema"; GetText reads its language, so Start must assign it
    /// before the first text lookup.
    /// </summary>
    private DadosSys mySys;

    private string txt;

    /// <summary>
    /// Set once leaving for the next scene has begun and never cleared here, so both buttons stay
    /// dead until the scene changes.
    /// </summary>
    private bool backOnce;

    /// <summary>
    /// Current page, 1 to 3, written only by SetPage and read by ChangePage to choose the next
    /// step.
    /// </summary>
    private int page;

    /// <summary>
    /// Parent objects of each page's text boxes, switched on and off as a whole by SetPage.
    /// </summary>
    private GameObject page1;

    private TextMesh page1Box1;

    private TextMesh page1Box2;

    private TextMesh page1Box3;

    private TextMesh page1Box4;

    private GameObject page2;

    private TextMesh page2Box1;

    private TextMesh page2Box2;

    private TextMesh page2Box3;

    private TextMesh page2Box4;

    private GameObject page3;

    private TextMesh page3Box1;

    private TextMesh page3Box2;

    private TextMesh page3Box3;

    /// <summary>
    /// Fade and scene-loading component on "FaseDados", cached for ChangePage; goNext looks it up
    /// again on its own.
    /// </summary>
    private LoadLevel loadLevel;

    /// <summary>
    /// False for the first two seconds and during page fades; OnGUI ignores both buttons while it
    /// is false.
    /// </summary>
    private bool canClick;

    /// <summary>
    /// Scratch reference reused by SetImages for each quad in turn; afterwards it holds the last
    /// quad.
    /// </summary>
    private Renderer pageRenderer;

    public GUIopening()
    {
    }

    /// <summary>
    /// Runs as a coroutine so the input delay at the end can wait. All lookups are by path, so a
    /// renamed or missing scene object gives a null from GameObject.Find and an exception on the
    /// next call, before any page is shown.
    /// </summary>
    public virtual IEnumerator Start()
    {
        this.mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
        this.loadLevel = (LoadLevel)GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel));
        this.page1 = GameObject.Find("Page1");
        this.page1Box1 = (TextMesh)GameObject.Find("Page1/Page1Box1").GetComponent(typeof(TextMesh));
        this.page1Box1.text = this.GetText("page1q1");
        this.page1Box2 = (TextMesh)GameObject.Find("Page1/Page1Box2").GetComponent(typeof(TextMesh));
        this.page1Box2.text = this.GetText("page1q2");
        this.page1Box3 = (TextMesh)GameObject.Find("Page1/Page1Box3").GetComponent(typeof(TextMesh));
        this.page1Box3.text = this.GetText("page1q3");
        this.page1Box4 = (TextMesh)GameObject.Find("Page1/Page1Box4").GetComponent(typeof(TextMesh));
        this.page1Box4.text = this.GetText("page1q4");
        this.page2 = GameObject.Find("Page2");
        this.page2Box1 = (TextMesh)GameObject.Find("Page2/Page2Box1").GetComponent(typeof(TextMesh));
        this.page2Box1.text = this.GetText("page2q1");
        this.page2Box2 = (TextMesh)GameObject.Find("Page2/Page2Box2").GetComponent(typeof(TextMesh));
        this.page2Box2.text = this.GetText("page2q2");
        this.page2Box3 = (TextMesh)GameObject.Find("Page2/Page2Box3").GetComponent(typeof(TextMesh));
        this.page2Box3.text = this.GetText("page2q3");
        this.page2Box4 = (TextMesh)GameObject.Find("Page2/Page2Box4").GetComponent(typeof(TextMesh));
        this.page2Box4.text = this.GetText("page2q4");
        this.page3 = GameObject.Find("Page3");
        this.page3Box1 = (TextMesh)GameObject.Find("Page3/Page3Box1").GetComponent(typeof(TextMesh));
        this.page3Box1.text = this.GetText("page3q1");
        this.page3Box2 = (TextMesh)GameObject.Find("Page3/Page3Box2").GetComponent(typeof(TextMesh));
        this.page3Box2.text = this.GetText("page3q2");
        this.page3Box3 = (TextMesh)GameObject.Find("Page3/Page3Box3").GetComponent(typeof(TextMesh));
        this.page3Box3.text = this.GetText("page3q3");
        // The image quads are never deactivated, only their renderers are toggled, which is why
        // SetPage can still find them by path later.
        this.SetImages();
        // The page child lookups above must run before this, because GameObject.Find skips
        // inactive objects; after all three pages are hidden, SetPage(1) turns page 1 back on.
        this.page1.SetActiveRecursively(false);
        this.page2.SetActiveRecursively(false);
        this.page3.SetActiveRecursively(false);
        this.SetPage(1);
        // WaitForSeconds counts scaled time, and Time.timeScale carries over between scenes, so a
        // scale of 0 left by a paused previous scene would keep this wait and every fade wait from
        // ending.
        Time.timeScale = 1f;
        this.backOnce = false;
        this.canClick = false;
        // Input lock right after the scene opens.
        yield return new WaitForSeconds(2f);
        this.canClick = true;
    }
    public virtual void  OnGUI()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        GUI.depth = 1;
        GUI.skin = this.menus;
        // Buttons are placed by screen fractions: on an 800x480 screen Skip sits at x 24, y 436.8,
        // size 160 by 24, and Next mirrors it at x 616. GUI.Button comes first in the condition,
        // so the button is still drawn while the flags make clicks do nothing.
        if (GUI.Button(new Rect(screenWidth * 0.03f, screenHeight * 0.91f, screenWidth * 0.2f, screenHeight * 0.05f), this.GetText("skip"), "opening") && !this.backOnce && this.canClick)
        {
            // Set before the coroutine starts, so a click in a later frame cannot start a second
            // transition.
            this.backOnce = true;
            Screen.lockCursor = false;
            this.StartCoroutine_Auto(this.goNext("SelectShip"));
        }
        // Next is also ignored once leaving. ChangePage clears canClick on every branch to block
        // repeated clicks during a transition.
        if (GUI.Button(new Rect(screenWidth * 0.77f, screenHeight * 0.91f, screenWidth * 0.2f, screenHeight * 0.05f), this.GetText("next"), "opening") && !this.backOnce && this.canClick)
        {
            this.StartCoroutine_Auto(this.ChangePage());
        }
    }

    /// <summary>
    /// Gives images[0] to images[5] to the six quads under Images. Writing renderer.material
    /// instead of sharedMaterial gives each renderer its own material instance, so one quad's
    /// texture does not spread to others using the same material.
    /// </summary>
    public virtual void SetImages()
    {
        this.pageRenderer = (Renderer)GameObject.Find("Images/ImagePage1Q1").GetComponent(typeof(Renderer));
        this.pageRenderer.material.mainTexture = (Texture)this.images[0];
        this.pageRenderer = (Renderer)GameObject.Find("Images/ImagePage1Q2").GetComponent(typeof(Renderer));
        this.pageRenderer.material.mainTexture = (Texture)this.images[1];
        this.pageRenderer = (Renderer)GameObject.Find("Images/ImagePage2Q1").GetComponent(typeof(Renderer));
        this.pageRenderer.material.mainTexture = (Texture)this.images[2];
        this.pageRenderer = (Renderer)GameObject.Find("Images/ImagePage2Q2").GetComponent(typeof(Renderer));
        this.pageRenderer.material.mainTexture = (Texture)this.images[3];
        this.pageRenderer = (Renderer)GameObject.Find("Images/ImagePage3Q1").GetComponent(typeof(Renderer));
        this.pageRenderer.material.mainTexture = (Texture)this.images[4];
        this.pageRenderer = (Renderer)GameObject.Find("Images/ImagePage3Q2").GetComponent(typeof(Renderer));
        this.pageRenderer.material.mainTexture = (Texture)this.images[5];
    }

    /// <summary>
    /// Each call moves forward one page. For pages 1 and 2 it fades out, switches after two
    /// seconds, starts the fade-in and re-enables clicks two seconds later. For example, from page
    /// 1 SetPage(2) runs at 2 s and Next works again at 4 s. Any other page value takes the leaving
    /// branch.
    /// </summary>
    public virtual IEnumerator ChangePage()
    {
        if (this.page == 1)
        {
            this.canClick = false;
            // FadeOut is called directly, while FadeIn is started as a coroutine on loadLevel, so
            // the fade-in runs under LoadLevel rather than under this component.
            this.loadLevel.FadeOut();
            yield return new WaitForSeconds(2f);
            this.SetPage(2);
            this.loadLevel.StartCoroutine_Auto(this.loadLevel.FadeIn());
            yield return new WaitForSeconds(2f);
            this.canClick = true;
        }
        else
        {
            if (this.page == 2)
            {
                this.canClick = false;
                this.loadLevel.FadeOut();
                yield return new WaitForSeconds(2f);
                this.SetPage(3);
                this.loadLevel.StartCoroutine_Auto(this.loadLevel.FadeIn());
                yield return new WaitForSeconds(2f);
                this.canClick = true;
            }
            else
            {
                this.canClick = false;
                // Sets the same flag Skip sets, so both buttons stay dead for the rest of the
                // scene; the cursor is released for the next menu.
                this.backOnce = true;
                Screen.lockCursor = false;
                this.StartCoroutine_Auto(this.goNext("SelectShip"));
            }
        }
    }



    /// <summary>
    /// Makes page i the only visible one: each page's text group and its two image renderers are
    /// turned on if it matches i and off otherwise. A value outside 1 to 3 hides everything, and
    /// ChangePage then treats it like page 3.
    /// </summary>
    public virtual void SetPage(int i)
    {
        this.page = i;
        if (this.page == 1)
        {
            this.page1.SetActiveRecursively(true);
            GameObject.Find("Images/ImagePage1Q1").gameObject.renderer.enabled = true;
            GameObject.Find("Images/ImagePage1Q2").gameObject.renderer.enabled = true;
        }
        else
        {
            this.page1.SetActiveRecursively(false);
            GameObject.Find("Images/ImagePage1Q1").gameObject.renderer.enabled = false;
            GameObject.Find("Images/ImagePage1Q2").gameObject.renderer.enabled = false;
        }
        if (this.page == 2)
        {
            this.page2.SetActiveRecursively(true);
            GameObject.Find("Images/ImagePage2Q1").gameObject.renderer.enabled = true;
            GameObject.Find("Images/ImagePage2Q2").gameObject.renderer.enabled = true;
        }
        else
        {
            this.page2.SetActiveRecursively(false);
            GameObject.Find("Images/ImagePage2Q1").gameObject.renderer.enabled = false;
            GameObject.Find("Images/ImagePage2Q2").gameObject.renderer.enabled = false;
        }
        if (this.page == 3)
        {
            this.page3.SetActiveRecursively(true);
            GameObject.Find("Images/ImagePage3Q1").gameObject.renderer.enabled = true;
            GameObject.Find("Images/ImagePage3Q2").gameObject.renderer.enabled = true;
        }
        else
        {
            this.page3.SetActiveRecursively(false);
            GameObject.Find("Images/ImagePage3Q1").gameObject.renderer.enabled = false;
            GameObject.Find("Images/ImagePage3Q2").gameObject.renderer.enabled = false;
        }
    }

    /// <summary>
    /// Fades out, waits two seconds for the fade, then asks LoadLevel to load the scene. LoadLevel
    /// is looked up again here instead of using the loadLevel field.
    /// </summary>
    public virtual IEnumerator goNext(string scene)
    {
        LoadLevel load = (LoadLevel)GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel));
        load.FadeOut();
        yield return new WaitForSeconds(2f);
        load.goNext(scene);
    }

    /// <summary>
    /// Returns the text for a key in the stored language: englishUSA gets English, and any other
    /// language value gets the Portuguese branch. Keys match exactly and case-sensitively, and a
    /// key not listed returns null.
    /// </summary>
    public virtual string GetText(string str)
    {
        string strg = null;
        if (this.mySys.GetLanguage() == EnumLanguage.englishUSA)
        {
            if (str == ("skip"))
            {
                strg = "SKIP";
            }
            else
            {
                if (str == ("next"))
                {
                    strg = "NEXT";
                }
                else
                {
                    if (str == ("page1q1"))
                    {
                        // Line breaks are written into the texts because TextMesh does not wrap
                        // lines by itself.
                        strg = "In the 31st century the mankind did his first contact\n" + "with a intelligent extraterrestrial life form.";
                    }
                    else
                    {
                        if (str == ("page1q2"))
                        {
                            strg = "The Phantoms.";
                        }
                        else
                        {
                            if (str == ("page1q3"))
                            {
                                strg = "Afterward the Orion Alliance was founded marking the\n" + "beginning of a great technological and economical\n" + "advancement.";
                            }
                            else
                            {
                                if (str == ("page1q4"))
                                {
                                    strg = "The first stellar portal was created, allowing the\n" + "travel faster than light between two solar systems.";
                                }
                                else
                                {
                                    if (str == ("page2q1"))
                                    {
                                        strg = "With this new creation other alien species were\n" + "discovered.";
                                    }
                                    else
                                    {
                                        if (str == ("page2q2"))
                                        {
                                            strg = "Under the lead of the Orion Alliance these societies\n" + "coexisted in peace.";
                                        }
                                        else
                                        {
                                            if (str == ("page2q3"))
                                            {
                                                strg = "A new menace appeared without warning attacking\n" + "the Alliance planets.";
                                            }
                                            else
                                            {
                                                if (str == ("page2q4"))
                                                {
                                                    strg = "The Shadows.";
                                                }
                                                else
                                                {
                                                    if (str == ("page3q1"))
                                                    {
                                                        strg = "This hostile force was capable of travel in the\n" + "space using an unknown propulsion technology.";
                                                    }
                                                    else
                                                    {
                                                        if (str == ("page3q2"))
                                                        {
                                                            strg = "To fight these mysterious enemies the Alliance\n" + "engineers developed three prototype starfighters.";
                                                        }
                                                        else
                                                        {
                                                            if (str == ("page3q3"))
                                                            {
                                                                strg = "Now the most skilled pilots are the last hope to\n" + "restore the peace in the galaxy.";
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Holds the same keys as the English branch; a key added to only one branch returns
            // null in the other language.
            if (str == ("skip"))
            {
                strg = "SAIR";
            }
            else
            {
                if (str == ("next"))
                {
                    strg = "PROX.";
                }
                else
                {
                    if (str == ("page1q1"))
                    {
                        strg = "No século 31 a humanidade fez o primeiro contato\n" + "com uma forma de vida extraterrestre inteligente.";
                    }
                    else
                    {
                        if (str == ("page1q2"))
                        {
                            strg = "Os Fantasmas.";
                        }
                        else
                        {
                            if (str == ("page1q3"))
                            {
                                strg = "Em seguida a Aliança de Órion foi fundada,\n" + "marcando o início de uma era de grande\n" + "desenvolvimento tecnológico e econômico.";
                            }
                            else
                            {
                                if (str == ("page1q4"))
                                {
                                    strg = "O primeiro portal estelar foi criado, permitindo a\n" + "viagem mais rápida que a luz entre dois sistemas\n" + "estelares.";
                                }
                                else
                                {
                                    if (str == ("page2q1"))
                                    {
                                        strg = "Estes portais permitiram a descoberta de outras\n" + "espécies alienígenas.";
                                    }
                                    else
                                    {
                                        if (str == ("page2q2"))
                                        {
                                            strg = "Sob a liderança da Aliança de Órion estas\n" + "sociedades se relacionaram pacificamente.";
                                        }
                                        else
                                        {
                                            if (str == ("page2q3"))
                                            {
                                                strg = "Uma nova ameaça surgiu sem aviso atacando os\n" + "planetas aliados. . .";
                                            }
                                            else
                                            {
                                                if (str == ("page2q4"))
                                                {
                                                    strg = ". . . as Sombras.";
                                                }
                                                else
                                                {
                                                    if (str == ("page3q1"))
                                                    {
                                                        strg = "Esta força hostil era capaz de viajar pelo espaço\n" + "utilizando um propulsor de tecnologia desconhecida.";
                                                    }
                                                    else
                                                    {
                                                        if (str == ("page3q2"))
                                                        {
                                                            strg = "Para enfrentar estes inimigos os cientistas da\n" + "Aliança desenvolveram três protótipos de caças\n" + "estelares.";
                                                        }
                                                        else
                                                        {
                                                            if (str == ("page3q3"))
                                                            {
                                                                strg = "Agora os mais habilidosos pilotos da Aliança são a\n" + "última esperança de restaurar a paz na galáxia.";
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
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
