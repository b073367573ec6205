/// <summary>
/// Runs a paged comic cutscene whose pictures and captions depend on the player's ship and
/// language, then moves on to another scene. Start finds the shared system data, the fade
/// controller and two text meshes, sets the first page and draws it. The shared page counter is
/// read by SetImages, which puts textures on two quads and fills both captions with strings from
/// GetText. Clicks in OnGUI start either ChangePage, which fades between pages, or goNext, which
/// fades out and leaves for nextStage. The canClick and backOnce flags stop clicks from starting
/// overlapping transitions.
/// </summary>
[System.Serializable]
public class GUIhq : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Runs as a coroutine, so the setup before the first yield happens at once and the clicks are
    /// unlocked two seconds later. The lookups depend on scene objects named "Sistema",
    /// "FaseDados", "Text/Text1" and "Text/Text2"; if any is missing, the cast or the calls that
    /// follow fail.
    /// </summary>
    public System.Collections.IEnumerator Start()
    {
        mySys = ((DadosSys)(UnityEngine.GameObject.Find("Sistema").GetComponent(typeof(DadosSys))));
        loadLevel = ((LoadLevel)(UnityEngine.GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel))));
        // The page must be set before SetImages runs, because SetImages picks its content only
        // from the page value.
        SetPage(firstPage);
        // Both text meshes are fetched before SetImages starts, and SetImages writes to them after
        // its first yield.
        text1 = ((UnityEngine.TextMesh)(UnityEngine.GameObject.Find("Text/Text1").GetComponent(typeof(UnityEngine.TextMesh))));
        text2 = ((UnityEngine.TextMesh)(UnityEngine.GameObject.Find("Text/Text2").GetComponent(typeof(UnityEngine.TextMesh))));
        // SetImages yields once before doing any work, so the first page is drawn on the next
        // frame, not during Start.
        StartCoroutine_Auto(SetImages());
        // A timeScale of 1 is needed because WaitForSeconds counts scaled time, so with a
        // timeScale of 0 left over from an earlier scene the two-second waits here and in
        // ChangePage and goNext would never end.
        UnityEngine.Time.timeScale = 1;
        // Both flags are reset so that a new run of this scene starts with the skip button armed
        // but all buttons blocked until the wait below ends.
        backOnce = false;
        canClick = false;
        // This two-second wait stops a click from the previous scene, or an early press, from
        // skipping or turning the page before it has appeared.
        yield return new UnityEngine.WaitForSeconds(2);
        canClick = true;
        UnityEngine.Screen.lockCursor = false;
    }
    
    /// <summary>
    /// Draws the two buttons on every GUI pass, with positions as fractions of the screen so they
    /// scale with the resolution. On a 1280x720 screen the skip button sits at x 38.4, y 676.8,
    /// with a size of 256 by 36, and the next button at x 985.6 on the same row.
    /// </summary>
    public void OnGUI()
    {
        float largura = UnityEngine.Screen.width;
        float altura = UnityEngine.Screen.height;
        // A depth of 1 puts these controls behind any GUI drawn with a lower depth value in the
        // same frame.
        UnityEngine.GUI.depth = 1;
        // The "opening" style passed to both buttons comes from this skin, so the skin assigned in
        // the inspector must define it.
        UnityEngine.GUI.skin = menus;
        // GUI.Button returns true only in the frame the click is released, so each branch runs
        // once per click, and the flags decide whether that click does anything.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(largura * 0.03f, altura * 0.94f, largura * 0.2f, altura * 0.05f), GetText("skip"), "opening"))
        {
            // backOnce lets skip start goNext only once, even if the player clicks again during
            // the fade. Skip also needs canClick, so it is blocked during the opening wait and
            // while a page change is running.
            if (!backOnce && canClick)
            {
                backOnce = true;
                // Skip locks the cursor before leaving, while leaving through the last page in
                // ChangePage unlocks it instead.
                UnityEngine.Screen.lockCursor = true;
                StartCoroutine_Auto(goNext( nextStage ));
            }
        }
        // Next has no backOnce check, only canClick, which ChangePage clears at its start and sets
        // again only after the transition finishes.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(largura * 0.77f, altura * 0.94f, largura * 0.2f, altura * 0.05f), GetText("next"), "opening"))
        {
            if (canClick)
            {
                StartCoroutine_Auto(ChangePage());
            }
        }
    }
    
    /// <summary>
    /// Shows the current page by choosing a texture array from the player's ship, then putting a
    /// texture on each of the quads HQ/HQ1 and HQ/HQ2 and writing a caption to each text mesh.
    /// Pages 1 to 3 use ship indices 2n-2 and 2n-1, so page 2 gets indices 2 and 3. Page 4 uses the
    /// shared imagesFinal pair, page 5 uses indices 6 and 7, and page 6 shows index 8 alone. Each
    /// ship array therefore needs at least nine textures and imagesFinal at least two. A page
    /// outside 1 to 6, or a ship that matches none of the three names, leaves the display as it
    /// was.
    /// </summary>
    public System.Collections.IEnumerator SetImages()
    {
        // The single-frame yield lets SetImages be started as a coroutine from Start and
        // ChangePage; every change below happens one frame after it is started.
        yield return null;
        // The three ship blocks are independent ifs, so only the block whose string matches
        // GetPlayerShip does anything; the comparison is exact and case-sensitive.
        if ((mySys.GetPlayerShip() == "lasermark"))
        {
            if ((page == 1))
            {
                // pageRenderer is reused for both quads: it holds HQ1 while its texture is set and
                // is then replaced by HQ2. Setting .material gives this renderer its own material
                // instance, so other objects that share the material are not changed.
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesBork[0];
                // Caption keys follow the page number only up to page 3; the later pages use
                // shifted keys, as below.
                text1.text = GetText("page1q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesBork[1];
                text2.text = GetText("page1q2");
            }
            if ((page == 2))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesBork[2];
                text1.text = GetText("page2q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesBork[3];
                text2.text = GetText("page2q2");
            }
            if ((page == 3))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesBork[4];
                text1.text = GetText("page3q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesBork[5];
                text2.text = GetText("page3q2");
            }
            if ((page == 4))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                // Page 4 is the same for every ship: it uses imagesFinal and the final1 and final2
                // captions, which GetText gives in every ship branch.
                pageRenderer.material.mainTexture = imagesFinal[0];
                text1.text = GetText("final1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesFinal[1];
                text2.text = GetText("final2");
            }
            if ((page == 5))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesBork[6];
                // Page 5 reads the page4 caption keys because page 4 shows the shared final
                // pictures, which shifts the later ship-specific captions by one key.
                text1.text = GetText("page4q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesBork[7];
                text2.text = GetText("page4q2");
            }
            if ((page == 6))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                // The last page shows a single picture on HQ1 and moves that quad to y 6.5 in
                // world space, which also holds for any later page drawn through this object.
                pageRenderer.material.mainTexture = imagesBork[8];
                // transform.position returns a copy of the Vector3, so the copy is changed and
                // written back; setting position.y on the property directly would not compile.
                UnityEngine.Vector3 position = pageRenderer.gameObject.transform.position;
                position.y = 6.5f;
                pageRenderer.gameObject.transform.position = position;
                text1.text = GetText("page5q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                // HQ2 gets no texture here; its caption is emptied and its renderer switched off,
                // and nothing in this class switches it back on.
                text2.text = string.Empty;
                pageRenderer.enabled = false;
            }
        }
        // Same page layout as the block above, but with the imagesLand textures.
        if ((mySys.GetPlayerShip() == "battleray"))
        {
            if ((page == 1))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                // imagesLand is used only when the ship is "battleray"; the other two ships pair
                // with imagesBork and imagesMerien.
                pageRenderer.material.mainTexture = imagesLand[0];
                text1.text = GetText("page1q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesLand[1];
                text2.text = GetText("page1q2");
            }
            if ((page == 2))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesLand[2];
                text1.text = GetText("page2q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesLand[3];
                text2.text = GetText("page2q2");
            }
            if ((page == 3))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesLand[4];
                text1.text = GetText("page3q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesLand[5];
                text2.text = GetText("page3q2");
            }
            if ((page == 4))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                // As in the other ship blocks, page 4 uses the shared imagesFinal textures.
                pageRenderer.material.mainTexture = imagesFinal[0];
                text1.text = GetText("final1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesFinal[1];
                text2.text = GetText("final2");
            }
            if ((page == 5))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                // Page 5 uses indices 6 and 7 of this ship's array with the page4 caption keys.
                pageRenderer.material.mainTexture = imagesLand[6];
                text1.text = GetText("page4q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesLand[7];
                text2.text = GetText("page4q2");
            }
            if ((page == 6))
            {
                // Only HQ1 shows a texture on the last page; HQ2 is hidden below.
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesLand[8];
                UnityEngine.Vector3 position = pageRenderer.gameObject.transform.position;
                position.y = 6.5f;
                pageRenderer.gameObject.transform.position = position;
                text1.text = GetText("page5q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                text2.text = string.Empty;
                pageRenderer.enabled = false;
            }
        }
        // Same layout again, with the imagesMerien textures for the "bluebird" ship.
        if ((mySys.GetPlayerShip() == "bluebird"))
        {
            if ((page == 1))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesMerien[0];
                text1.text = GetText("page1q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesMerien[1];
                text2.text = GetText("page1q2");
            }
            if ((page == 2))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesMerien[2];
                text1.text = GetText("page2q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesMerien[3];
                text2.text = GetText("page2q2");
            }
            if ((page == 3))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesMerien[4];
                text1.text = GetText("page3q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesMerien[5];
                text2.text = GetText("page3q2");
            }
            if ((page == 4))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                // The shared imagesFinal pair is again used on page 4.
                pageRenderer.material.mainTexture = imagesFinal[0];
                text1.text = GetText("final1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesFinal[1];
                text2.text = GetText("final2");
            }
            if ((page == 5))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesMerien[6];
                text1.text = GetText("page4q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                pageRenderer.material.mainTexture = imagesMerien[7];
                text2.text = GetText("page4q2");
            }
            if ((page == 6))
            {
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ1").GetComponent(typeof(UnityEngine.Renderer))));
                // Index 8 is the last entry of the ship array that this method reads.
                pageRenderer.material.mainTexture = imagesMerien[8];
                UnityEngine.Vector3 position = pageRenderer.gameObject.transform.position;
                position.y = 6.5f;
                pageRenderer.gameObject.transform.position = position;
                text1.text = GetText("page5q1");
                pageRenderer = ((UnityEngine.Renderer)(UnityEngine.GameObject.Find("HQ/HQ2").GetComponent(typeof(UnityEngine.Renderer))));
                text2.text = string.Empty;
                // Hiding the HQ2 renderer leaves only the moved HQ1 picture and the long text1
                // caption visible on the last page.
                pageRenderer.enabled = false;
            }
        }
    }
    
    /// <summary>
    /// Turns to the next page, or leaves the scene once the last page has passed. Because page is
    /// raised before the check, a press on the page equal to finalPage takes the else branch and
    /// leaves the scene, so finalPage is the last page shown. For example, with firstPage 1 and
    /// finalPage 6, the sixth press of next leaves the scene.
    /// </summary>
    public System.Collections.IEnumerator ChangePage()
    {
        page++;
        if ((page <= finalPage))
        {
            // canClick stays false for both two-second waits, so next and skip are ignored during
            // the four-second fade.
            canClick = false;
            // The fade-out starts before the new images are set, and the two-second wait gives it
            // time to finish, so the page contents change while the screen is faded.
            loadLevel.FadeOut();
            yield return new UnityEngine.WaitForSeconds(2);
            // SetImages waits one more frame before drawing, so the fade-in started on the next
            // line begins at about the same time as the new page is drawn.
            StartCoroutine_Auto(SetImages());
            // FadeIn is started as a coroutine on the LoadLevel object, so it runs under that
            // object and not under this one.
            loadLevel.StartCoroutine_Auto(loadLevel.FadeIn());
            yield return new UnityEngine.WaitForSeconds(2);
            canClick = true;
        }
        else
        {
            canClick = false;
            // backOnce is set so that the skip button cannot start a second goNext while this one
            // is fading out.
            backOnce = true;
            UnityEngine.Screen.lockCursor = false;
            StartCoroutine_Auto(goNext( nextStage ));
        }
    }
    
    /// <summary>
    /// Sets only the page counter and draws nothing; a caller must then run SetImages, as Start
    /// does.
    /// </summary>
    public void SetPage( int i )
    {
        page = i;
    }
    
    /// <summary>
    /// Fades out, waits two seconds, then passes the scene name to LoadLevel.goNext. It finds the
    /// LoadLevel component again instead of using the cached loadLevel field, so it depends on the
    /// "FaseDados" object still being in the scene. Both the skip button and ChangePage pass
    /// nextStage as the scene.
    /// </summary>
    public System.Collections.IEnumerator goNext( string scene )
    {
        LoadLevel load = ((LoadLevel)(UnityEngine.GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel))));
        load.FadeOut();
        // The two-second wait matches the fade length used in ChangePage, so the scene changes
        // only after the screen has faded.
        yield return new UnityEngine.WaitForSeconds(2);
        load.goNext(scene);
    }
    
    /// <summary>
    /// Returns the string for a key by first checking the language, then the player's ship, then
    /// the key. englishUSA gets the English texts, and any other language value falls to the second
    /// half. Within each language, "battleray" and "bluebird" have their own switches, and any
    /// other ship name, "lasermark" among them, uses the third switch. A key that no case matches
    /// leaves texto null, and that null is returned.
    /// </summary>
    public string GetText( string str )
    {
        // texto starts as null, so an unknown key returns null instead of throwing.
        string texto = null;
        // Only englishUSA is compared, so any other EnumLanguage value gets the texts from the
        // else branch.
        if ((mySys.GetLanguage() == EnumLanguage.englishUSA))
        {
            // The ship is read again on each call, so captions and button labels follow the
            // current value from DadosSys whenever OnGUI or SetImages asks for them.
            if ((mySys.GetPlayerShip() == "battleray"))
            {
                switch (str)
                {
                    // "skip" and "next" are the two button labels that OnGUI asks for on every GUI
                    // pass; all other keys are captions read by SetImages.
                    case "skip":
                    {
                        texto = "SKIP";
                        break;
                    }
                    case "next":
                    {
                        texto = "NEXT";
                        break;
                    }
                    case "page1q1":
                    {
                        // Captions are joined with explicit "\n" breaks, because the text meshes
                        // do not wrap lines themselves, so each caption line here is one line on
                        // screen.
                        texto = "The farming colony in the planet Tau Ceti V suffered\n" + "an orbital attack of unknown origin.\n" + "A mysterious space ship was detected before the\n" + "attack and was named \"Shadow Ship\".";
                        break;
                    }
                    case "page1q2":
                    {
                        texto = "This information was classified top secret and the\n" + "incident was considered a natural disaster.\n" + "The populace of the colony was forbidden to spread\n" + "rumors about \"Shadows\" by the agents of Alliance.";
                        break;
                    }
                    case "page2q1":
                    {
                        texto = "As a survivor of the attack, Landford joined the Army\n" + "waiting a chance to uncover the truth and maybe have\n" + "his revenge against the Shadows.";
                        break;
                    }
                    case "page2q2":
                    {
                        texto = "When the Shadows take control of the Alliance stellar\n" + "gates, Landford was selected as pilot of the Battleray\n" + "starfighter. He got his chance, now is payback time!";
                        break;
                    }
                    case "page3q1":
                    {
                        texto = "The technology of travel faster than light without a\n" + "stellar gate was not finished.\n" + "Because that, each jump to a new stellar system\n" + "make the health of the Battleray pilot decay.";
                        break;
                    }
                    case "page3q2":
                    {
                        texto = "The Bluebird and Lasermark pilots do not suffer the\n" + "effects of travel because they are not humans. But the\n" + "mission leader was someone committed with the\n" + "human race, even if your own life was in danger.";
                        break;
                    }
                    case "page4q1":
                    {
                        texto = "The Shadow mothership was destroyed and the\n" + "Alliance fleet got the controls of stellar gates back!\n" + "But there was no response from Battleray. . .";
                        break;
                    }
                    case "page4q2":
                    {
                        texto = "Landford was rescued in a bad health state. The\n" + "medics was surprised for him made so far alive.\n" + "The other pilots vanished after the final confront.";
                        break;
                    }
                    case "page5q1":
                    {
                        // page5q1 is the only caption on the last page, which shows one picture;
                        // it starts with blank lines and holds several paragraphs, so it is longer
                        // than the two-caption pages.
                        texto = "\n\n\n\nThat was a important victory, but if Merien and Bork\n" + "survived they are now traitors that stole the Alliance\n" + "faster than light propulsion technology for themselves!\n\n\n" + "When Merien used her abilities to block the hack\n" + "attack from the shadows the Alliance lost the control\n" + "of the navigation system of the three starfighters, now\n" + "they could be anywhere . . .\n\n\n" + "Landford was sure this was only the beginning of the\n" + "war and next time Merien and Bork will be enemies.\n\n" + "                                 THE END.\n\n" + "                    THANK YOU FOR PLAY!";
                        break;
                    }
                    case "final1":
                    {
                        // final1 and final2 hold the same text in every ship branch of a language,
                        // matching the shared imagesFinal page that all ships see.
                        texto = "When the pilots get closer of the Shadows mothership\n" + "the starfighter controls stop responding.\n" + "The Shadows hackers are attacking the ships\n" + "navigation systems!";
                        break;
                    }
                    case "final2":
                    {
                        texto = "That's why the Alliance created Merien with the most\n" + "advanced artificial intelligence ever made. She must\n" + "create a firewall to protect the starfighter systems\n" + "while they destroy the mothership control towers!";
                        break;
                    }
                }
            }
            else
            {
                // This nested check makes the third switch below the fallback for every ship name
                // other than "battleray" and "bluebird".
                if ((mySys.GetPlayerShip() == "bluebird"))
                {
                    switch (str)
                    {
                        case "skip":
                        {
                            texto = "SKIP";
                            break;
                        }
                        case "next":
                        {
                            texto = "NEXT";
                            break;
                        }
                        case "page1q1":
                        {
                            // Captions in this switch appear only when the ship is "bluebird", so
                            // each ship tells the story from its own pilot's side while using the
                            // same keys.
                            texto = "After a failure in the orbital defense system of\n" + "planet Tau Ceti V, the Orion Alliance scientists\n" + "found traces of a hacker attack from a advanced\n" + "alien race that was named \"Shadows\".";
                            break;
                        }
                        case "page1q2":
                        {
                            texto = "All defenses systems of Alliance were vulnerable to\n" + "another attack, so the Phantoms started the project\n" + "of the most advanced artificial intelligence to\n" + "defend the Alliance space fleet from the enemy.";
                            break;
                        }
                        case "page2q1":
                        {
                            texto = "The human high commander didn't trust the control of\n" + "all your military force to a computer and sealed the\n" + "A.I. in a cyborg body that they can destroy if it\n" + "fail to defeat the Shadows hackers.";
                            break;
                        }
                        case "page2q2":
                        {
                            texto = "The Phantoms are pacifists and wanted to use the\n" + "A.I. to hack and disable the Shadows weapon system\n" + "and win the battle without a armed confront. But the\n" + "army wanted the total destruction of the Shadows.";
                            break;
                        }
                        case "page3q1":
                        {
                            texto = "When the Shadows started their attack Merien was awaken\n" + "and prepared to be the pilot of the first starfigther\n" + "capable to travel faster then light without the use of\n" + "the stellar gates.";
                            break;
                        }
                        case "page3q2":
                        {
                            texto = "The Phantoms created Merien to be a tool for the peace\n" + "but the humans transformed her in a soldier.\n" + "With two possible paths to follow, wich one will she\n" + "choose? Her creators can't foresee what will happen.";
                            break;
                        }
                        case "page4q1":
                        {
                            texto = "When Merien approached the Shadows mothership, she was\n" + "capable to connect to a huge amount of data from their\n" + "systems with information of all arsenal of the enemy,\n" + "the Orion Alliance starfleet and the allied planets.";
                            break;
                        }
                        case "page4q2":
                        {
                            texto = "With this information Merien could simulate the\n" + "many tactical scenarios of war across all stellar\n" + "systems and them leads to a same result . . .\n" + "THE END OF ALL LIFE FORMS.";
                            break;
                        }
                        case "page5q1":
                        {
                            texto = "\n\n\n\nMerien and her ship are not in the control of\n" + "Orion Alliance anymore, she made a choice and hide\n" + "herself in a forgotten star system that was abandoned\n" + "many years ago.\n\n\n" + "Activating a old factory complex she started to clone\n" + "herself to be capable of change the results of the war\n" + "between the three most powerful military forces in the\n" + "know universe: the Orion Alliance, the Shadows and soon\n" + "the Zamorian race that stolen the lasermark prototype.\n\n\n" + "Merien now will be the leader of the new force of the\n" + "peace: THE MACHINES.\n\n" + "                                 THE END.\n\n" + "                    THANK YOU FOR PLAY!";
                            break;
                        }
                        case "final1":
                        {
                            // This text matches final1 in the battleray switch above, so page 4
                            // reads the same for every ship.
                            texto = "When the pilots get closer of the Shadows mothership\n" + "the starfighter controls stop responding.\n" + "The Shadows hackers are attacking the ships\n" + "navigation systems!";
                            break;
                        }
                        case "final2":
                        {
                            texto = "That's why the Alliance created Merien with the most\n" + "advanced artificial intelligence ever made. She must\n" + "create a firewall to protect the starfighter systems\n" + "while they destroy the mothership control towers!";
                            break;
                        }
                    }
                }
                else
                {
                    // The fallback switch, used for any ship that is neither "battleray" nor
                    // "bluebird".
                    switch (str)
                    {
                        case "skip":
                        {
                            texto = "SKIP";
                            break;
                        }
                        case "next":
                        {
                            texto = "NEXT";
                            break;
                        }
                        case "page1q1":
                        {
                            texto = "A zamorian life start in a egg hatching facility\n" + "and his only family is his motherland.\n" + "They are ruled by a cruel empire and his planet\n" + "suffers from the overpopulation.";
                            break;
                        }
                        case "page1q2":
                        {
                            texto = "Their history are full of territorial wars that\n" + "made them a strong and violent people.\n" + "The strongest groups rule the weakest ones and\n" + "that are treated like slaves.";
                            break;
                        }
                        case "page2q1":
                        {
                            texto = "All newborns lives in the underground doing forced\n" + "work until demonstrate some valuable abilities in\n" + "science, commerce, manufacturing or military areas.\n" + "The most skilled raise in the social ranks.";
                            break;
                        }
                        case "page2q2":
                        {
                            texto = "Like the others of your people Bork was a slave\n" + "but demonstrated great aptitude to military forces\n" + "and was turned in the most skilled pilot of your\n" + "nation. A certain choice for the Alliance starfleet.";
                            break;
                        }
                        case "page3q1":
                        {
                            texto = "The first contact between the Zamorian Empire and\n" + "the Orion Alliance gave possible solution to the\n" + "problem of overpopulation in Zamoria: the space\n" + "colonization.";
                            break;
                        }
                        case "page3q2":
                        {
                            texto = "But the Alliance have no interest in let this warrior\n" + "alien race travel free in their domains, only in his\n" + "best pilot. The Emperor saw an opportunity in this pact\n" + "and choose Bork, giving to him a secret mission.";
                            break;
                        }
                        case "page4q1":
                        {
                            texto = "The Shadow mothership was destroyed and navigation\n" + "systems of the lasermark are not in the control of\n" + "Alliance anymore because of the firewall created by\n" + "Merien. Bork could set a course to his motherland.";
                            break;
                        }
                        case "page4q2":
                        {
                            texto = "With the lasermark in hands the zamorian engineers\n" + "are capable of create a full army of starships\n" + "with the faster than light propulsion.\n" + "Bork was received as a hero by his people.";
                            break;
                        }
                        case "page5q1":
                        {
                            // Like the other page5q1 entries, this one ends with closing lines
                            // indented by spaces, which place them further right in the text mesh.
                            texto = "\n\n\n\nFor years the Orion Alliance could control the\n" + "planets dependents of the stargate portals to travel\n" + "between the stars, but the zamorians are now free from\n" + "their control.\n\n\n" + "Their wish for revenge against the Shadows created a\n" + "enemy even worse with a huge army of furious and\n" + "fanatic soldiers with the best military training ever\n" + "seen, ready to give their lives for the Empire.\n\n\n" + "A great war is about to start. Who will prevail?\n" + "The Shadows, the Orion Alliance, the Zamorian Empire\n" + "or maybe a mechanical army that are been created in\n" + "secret in a old and forgotten star system?\n\n" + "                                 THE END.\n\n" + "                    THANK YOU FOR PLAY!";
                            break;
                        }
                        case "final1":
                        {
                            texto = "When the pilots get closer of the Shadows mothership\n" + "the starfighter controls stop responding.\n" + "The Shadows hackers are attacking the ships\n" + "navigation systems!";
                            break;
                        }
                        case "final2":
                        {
                            texto = "That's why the Alliance created Merien with the most\n" + "advanced artificial intelligence ever made. She must\n" + "create a firewall to protect the starfighter systems\n" + "while they destroy the mothership control towers!";
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            // Texts for every language other than englishUSA, again split by ship with the same
            // keys and the same fallback rule.
            if ((mySys.GetPlayerShip() == "battleray"))
            {
                switch (str)
                {
                    case "skip":
                    {
                        // In this branch only the battleray switch gives its own button labels;
                        // the other two switches return the same labels as the English ones.
                        texto = "SAIR";
                        break;
                    }
                    case "next":
                    {
                        texto = "PROX.";
                        break;
                    }
                    case "page1q1":
                    {
                        texto = "Dez anos atrás a colônia no planeta Tau Ceti V sofreu\n" + "um ataque orbital de origem desconhecida.\n" + "Uma misteriosa nave foi detectada antes do ataque e\n" + "foi chamada de \"Nave das Sombras\".";
                        break;
                    }
                    case "page1q2":
                    {
                        texto = "Esta informação foi classificada como ultra secreta\n" + "e o incidente foi considerado um desastre natural.\n" + "Os habitantes da colônia foram proibidos de falar\n" + "sobre as \"Sombras\" pelos agentes da Aliança.";
                        break;
                    }
                    case "page2q1":
                    {
                        texto = "Sendo um sobrevivente do ataque, Landford alistou-\n" + "se no exército da Aliança esperando uma chance de\n" + "descobrir o que atacou seu planeta e talvez impedir\n" + "que a tragédia se repetisse.";
                        break;
                    }
                    case "page2q2":
                    {
                        texto = "Quando as Sombras dominaram os portais estelares\n" + "da Aliança, Landford foi selecionado como piloto da\n" + "nave Battleray. Os rumores sobre as Sombras se \n" + "confirmaram e chegou a hora de dar o troco.";
                        break;
                    }
                    case "page3q1":
                    {
                        texto = "A tecnologia da viagem mais rápida que a luz sem o\n" + "uso de um portal estelar ainda era experimental.\n" + "Por causa disso a cada salto para um novo sitema\n" + "estelar o estado fisico do piloto deteriorava.";
                        break;
                    }
                    case "page3q2":
                    {
                        texto = "Os pilotos da Lasermark e da Bluebird resistiam aos\n" + "aos efeitos da viagem por não serem humanos. Mas\n" + "o líder da missão era alguém comprometido com a\n" + "raça humana e que arriscaria sua vida por ela.";
                        break;
                    }
                    case "page4q1":
                    {
                        texto = "A nave mãe das Sombras foi destruída e a armada\n" + "da Aliança de Órion recuperou o controle dos\n" + "portais, mas não houve resposta da nave battleray. . .";
                        break;
                    }
                    case "page4q2":
                    {
                        texto = "Landford foi resgatado mas em estado crítico. Os\n" + "médicos ficaram suspresos por ele ter resistido\n" + "até o final da batalha. Nenhum sinal dos outros\n" + "foi encontrado após o confronto final.";
                        break;
                    }
                    case "page5q1":
                    {
                        // Each string is made of literals joined with +, so the compiler builds
                        // the final text once and the join costs nothing at run time.
                        texto = "\n\n\n\nA Aliança de Órion obteve uma importante vitória.\n" + "Mas se Bork e Merien soreviveram a batalha, eles\n" + "agora eram traidores haviam roubado as naves com\n" + "a tecnologia de propulsão mais rápida que a luz!\n\n\n" + "Quando Merien utilizou sua habilidade para bloquear\n" + "o ataque hacker das Sombras, a Aliança perdeu o\n" + "controle sobre os sistemas de navegação das três\n" + "naves permitindo que os pilotos fossem capazes de\n" + "selecionar qualquer destino manualmente.\n\n\n" + "Landford estava certo que este foi apenas o inicío\n" + "de uma grande guerra e que no seu próximo\n" + "encontro com Merien e Bork eles seriam inimigos.\n\n" + "                                 O FIM\n\n" + "                    OBRIGADO POR JOGAR!";
                        break;
                    }
                    case "final1":
                    {
                        texto = "Quando os pilotos se aproximaram da nave mãe das\n" + "Sombras, os sistemas de suas naves pararam de\n" + "responder. As Sombras haviam lançado um ataque\n" + "hacker sobre eles!";
                        break;
                    }
                    case "final2":
                    {
                        texto = "Por este motivo Merien foi criada com a mais\n" + "avançada inteligência artificial. Era preciso criar uma\n" + "barreira para proteger seus sistemas até destruírem\n" + "as torres de controle inimiga.";
                        break;
                    }
                }
            }
            else
            {
                // As in the English half, any ship other than "battleray" and "bluebird" falls
                // through to the last switch.
                if ((mySys.GetPlayerShip() == "bluebird"))
                {
                    switch (str)
                    {
                        case "skip":
                        {
                            texto = "SKIP";
                            break;
                        }
                        case "next":
                        {
                            texto = "NEXT";
                            break;
                        }
                        case "page1q1":
                        {
                            texto = "Após uma falha no sistema de defesa orbital do\n" + "planeta Tau Ceti V, os cientistas da Aliança de\n" + "Órion encontraram traços de um ataque hacker\n" + "de uma raça alienígena chamada \"Sombras\".";
                            break;
                        }
                        case "page1q2":
                        {
                            texto = "Todas as defesas da Aliança estavam vulneráveis a\n" + "outro ataque, então os Fantasmas deram início ao\n" + "projeto de uma sofisticada inteligência artificial\n" + "capaz de enfrentar estes hackers das Sombras.";
                            break;
                        }
                        case "page2q1":
                        {
                            texto = "O alto comandante da humanidade não confiou o\n" + "controle de toda a força militar à uma máquina e\n" + "selou a I.A. em um corpo artificial que podia ser\n" + "destruído se falhasse em derrotar as Sombras.";
                            break;
                        }
                        case "page2q2":
                        {
                            texto = "Os Fantasmas desejavam usar a I.A. para desativar\n" + "os sistemas de armas das Sombras e vencer a\n" + "batalha sem a necessidade de um confronto armado\n" + "mas os humanos queriam a extinção das Sombras.";
                            break;
                        }
                        case "page3q1":
                        {
                            texto = "Quando as Sombras retornaram, Merien foi ativada\n" + "e preparada para ser piloto do primeiro caça capaz\n" + "de viajar entre sistemas estelares sem um portal\n" + "estelar.";
                            break;
                        }
                        case "page3q2":
                        {
                            texto = "Os Fantasmas criaram Merien para defender a paz,\n" + "mas os humanos a transformaram em um soldado.\n" + "Destes dois caminhos, qual ela irá escolher?\n" + "Agora seus criadores podem apenas obeservar. . .";
                            break;
                        }
                        case "page4q1":
                        {
                            texto = "Ao entrar em contato com o sistema das Sombras\n" + "Merien foi capaz de acessar toda a informação\n" + "sobre seu arsenal de guerra assim como os da\n" + "armada da Alliança de Órion e seus aliados";
                            break;
                        }
                        case "page4q2":
                        {
                            texto = "Analisando estas informações Merien simulou\n" + "diversos cenários táticos de uma guerra em escala\n" + "interestelar e todos eles resultaram . . . \n" + "NO FIM DE TODAS AS FORMAS DE VIDA.";
                            break;
                        }
                        case "page5q1":
                        {
                            // The text mesh must be able to show the accented characters used in
                            // these strings, which depends on its font.
                            texto = "\n\n\n\nMerien e a nave Bluebird não estavam mais sob\n" + "o controle da Aliança de Órion. Determinada a\n" + "impedir a guerra devastadora que estava por vir,\n" + "Merien se refugiou em um sistema estelar que foi\n" + "abandonado anos atrás.\n\n" + "Ela foi capaz de reativar um complexo industrial\n" + "automatizado e iniciou seu plano para intervir\n" + "na batalha entre as mais poderosas forças\n" + "militares conhecidas: A Aliança de Órion, as\n" + "Sombras e em breve a raça zamoriana que\n" + "conseguiu roubar o caça estelar Lasermark.\n\n" + "Merien agora será a líder de uma nova força da\n" + "paz: AS MÁQUINAS.\n\n" + "                                 O FIM\n\n" + "                    OBRIGADO POR JOGAR!";
                            break;
                        }
                        case "final1":
                        {
                            texto = "Quando os pilotos se aproximaram da nave mãe das\n" + "Sombras, os sistemas de suas naves pararam de\n" + "responder. As Sombras haviam lançado um ataque\n" + "hacker sobre eles!";
                            break;
                        }
                        case "final2":
                        {
                            texto = "Por este motivo Merien foi criada com a mais\n" + "avançada inteligência artificial. Era preciso criar uma\n" + "barreira para proteger seus sistemas até destruírem\n" + "as torres de controle inimiga.";
                            break;
                        }
                    }
                }
                else
                {
                    // The last fallback switch; together with the checks above, every language and
                    // ship pair reaches one of the six switches.
                    switch (str)
                    {
                        case "skip":
                        {
                            texto = "SKIP";
                            break;
                        }
                        case "next":
                        {
                            texto = "NEXT";
                            break;
                        }
                        case "page1q1":
                        {
                            texto = "A vida de um zamoriano começa em uma enorme\n" + "incubadora e sua única família é sua pátria.\n" + "Eles vivem em um cruel governo ditatorial e seu\n" + "planeta sofre com a superpopulação.";
                            break;
                        }
                        case "page1q2":
                        {
                            texto = "Sua história está repleta de guerras territoriais que\n" + "o tornou um povo forte e violento.\n" + "Os grupos mais poderosos governam sobre os mais\n" + "fracos que são tratados como escravos.";
                            break;
                        }
                        case "page2q1":
                        {
                            texto = "Todos os jovens vivem no subterrâneo realizando\n" + "trabalhos forçados, até que demonstrem alguma\n" + "aptidão para a ciência, comércio, indústria ou\n" + "exército. Só os hábeis sobem na pirâmide social.";
                            break;
                        }
                        case "page2q2":
                        {
                            texto = "Como outros de seu povo, Bork foi um escravo que\n" + "demonstrou grande habilidade na carreira militar\n" + "e se tornou um dos melhores pilotos de seu mundo.\n" + "Foi uma escolha certa para a armada da Aliança.";
                            break;
                        }
                        case "page3q1":
                        {
                            texto = "O primeiro contato entre o Império Zamoriano e a\n" + "Aliança de Órion deu uma possível solução para o\n" + "problema da superpopulação em seu planeta: \n" + "a colonização espacial.";
                            break;
                        }
                        case "page3q2":
                        {
                            texto = "Mas a Aliança não achou seguro permitir que essa\n" + "raça guerreira utilizasse livremente os portais.\n" + "Tinham interesse apenas no seu melhor piloto.\n" + "O imperador enviou Bork com uma missão secreta.";
                            break;
                        }
                        case "page4q1":
                        {
                            texto = "A nave das Sombras foi destruída e os sistemas de\n" + "navegação da Lasermark estavam no modo manual\n" + "devido ao firewall criado por Merien. Bork então foi\n" + "capaz de traçar uma rota para seu mundo.";
                            break;
                        }
                        case "page4q2":
                        {
                            texto = "Realizando engenharia reversa na Lasermark os\n" + "zamorianos podem criar uma frota estelar com\n" + "propulsão mais rápida que a luz. Bork para a\n" + "Aliança era um traidor e para seu povo um herói.";
                            break;
                        }
                        case "page5q1":
                        {
                            // This page5q1 starts with three blank lines instead of four, so its
                            // text starts one line higher than in the other branches.
                            texto = "\n\n\nPor anos a Aliança de Órion controlou os planetas\n" + "que dependiam dos portais estelares para viajar\n" + "entre as estrelas, mas os zamorianos agora estavam\n" + "livres do seu controle.\n\n" + "O desejo de vingança contra as Sombras originou\n" + "uma ameaça ainda maior com uma grande legião de\n" + "soldados com um treinamento militar excepcional\n" + "prontos para dar a sua vida pelo Império Zamoriano.\n\n" + "Uma guerra está para começar. Quem irá prevalecer?\n" + "As Sombras, a Aliança de Órion, o Império\n" + "Zamoriano ou o exército mecanizado que está sendo\n" + "criado em segredo em um sistema estelar há \nmuito tempo esquecido?\n\n" + "                                 O FIM\n\n" + "                    OBRIGADO POR JOGAR!";
                            break;
                        }
                        case "final1":
                        {
                            texto = "Quando os pilotos se aproximaram da nave mãe das\n" + "Sombras, os sistemas de suas naves pararam de\n" + "responder. As Sombras haviam lançado um ataque\n" + "hacker sobre eles!";
                            break;
                        }
                        case "final2":
                        {
                            texto = "Por este motivo Merien foi criada com a mais\n" + "avançada inteligência artificial. Era preciso criar uma\n" + "barreira para proteger seus sistemas até destruírem\n" + "as torres de controle inimiga.";
                            break;
                        }
                    }
                }
            }
        }
        // The result goes straight to a button label or a TextMesh.text, so callers get null for
        // keys that no case matches.
        return texto;
    }
    
    /// <summary>
    /// Scene name that goNext passes to LoadLevel, whether the player skips or pages past
    /// finalPage.
    /// </summary>
    public string nextStage;
    
    /// <summary>
    /// Page shown first; Start passes it to SetPage before the first SetImages, and only values 1
    /// to 6 draw anything.
    /// </summary>
    public int firstPage;
    
    /// <summary>
    /// Highest page ChangePage will show; the press after it leaves the scene. SetImages has
    /// content for pages 1 to 6 only.
    /// </summary>
    public int finalPage;
    
    /// <summary>
    /// Skin set in OnGUI; it must contain the "opening" button style.
    /// </summary>
    public UnityEngine.GUISkin menus;
    
    /// <summary>
    /// Textures for the "lasermark" ship; SetImages reads indices 0 to 8.
    /// </summary>
    public UnityEngine.Texture2D[] imagesBork;
    
    /// <summary>
    /// Textures for the "battleray" ship; SetImages reads indices 0 to 8.
    /// </summary>
    public UnityEngine.Texture2D[] imagesLand;
    
    /// <summary>
    /// Textures for the "bluebird" ship; SetImages reads indices 0 to 8.
    /// </summary>
    public UnityEngine.Texture2D[] imagesMerien;
    
    /// <summary>
    /// The two textures that every ship shows on page 4, at indices 0 and 1.
    /// </summary>
    public UnityEngine.Texture2D[] imagesFinal;
    
    /// <summary>
    /// Found in Start and used by GetText and SetImages to read the player's ship and language, so
    /// it must be set before either runs.
    /// </summary>
    private DadosSys mySys;
    
    private string txt;
    
    /// <summary>
    /// Set once a transition to nextStage has begun, so the skip button cannot start a second
    /// goNext; Start clears it.
    /// </summary>
    private bool backOnce;
    
    /// <summary>
    /// Current page number; ChangePage raises it by one per step, and SetImages draws only the
    /// values 1 to 6.
    /// </summary>
    private int page;
    
    /// <summary>
    /// Text mesh for the first picture's caption; it also takes the single caption on the last
    /// page.
    /// </summary>
    private UnityEngine.TextMesh text1;
    
    private UnityEngine.TextMesh text2;
    
    /// <summary>
    /// Fade controller cached in Start and used by ChangePage; goNext looks it up again for itself.
    /// </summary>
    private LoadLevel loadLevel;
    
    /// <summary>
    /// False during the first two seconds and while a page change or exit is running; both buttons
    /// check it before acting.
    /// </summary>
    private bool canClick;
    
    /// <summary>
    /// Reused holder for whichever quad renderer SetImages is working on; it is replaced on each
    /// lookup.
    /// </summary>
    private UnityEngine.Renderer pageRenderer;
}
