/*
 * Shows the end-of-game score screen: a form to enter a pilot name and submit the score, and a
 * panel listing online rankings for one of three ships, chosen with three buttons. Start resolves
 * the DAO, system and level-loader components, maps the current ship to a numeric code and
 * triggers a first load of all three lists. Confirming sets saved, stores the name, posts the
 * score and reloads the lists once the post finishes; from then on the form is replaced by one
 * button that leaves the screen. Leaving goes to the start window in full versions and to the
 * purchase screen otherwise.
 */
using System;
using System.Collections;
using System.Runtime;
using UnityEngine;

[Serializable]
public class GUIrecordes : MonoBehaviour
{
	public GUISkin menus
	;

	private string myNick
	;

	private double myPoints
	;

	private bool saved
	;

	private LoadLevel myLoadLevel
	;

	private DadosSys mySys
	;

	private RecordesDAO myDAO
	;

	/// <summary>
	/// Ship code sent with the score: 3 for lasermark, 2 for bluebird, 1 for any other ship, the
	/// same codes LoadRecorde uses to fill the three lists.
	/// </summary>
	private int myShipID
	;

	private string listLand
	;

	private string listMeri
	;

	private string listBork
	;

	private string listTxt
	;

	private string formText
	;

	public GUIrecordes()
	{
		formText = string.Empty;
	}

	public virtual void Start()
	{
		myDAO = (RecordesDAO)GameObject.Find("FaseDados").GetComponent(
			typeof(RecordesDAO));
		mySys = (DadosSys)GameObject.Find("Sistema")
			.GetComponent(typeof(DadosSys));
		myLoadLevel = (LoadLevel)GameObject.Find("FaseDados")
			.GetComponent(typeof(LoadLevel));
		myNick = GetText("edit");
		myPoints = mySys.GetPontos();
		saved = false;
		if (mySys.GetPlayerShip() == "lasermark")
		{
			myShipID = 3;
		}
		else if (mySys.GetPlayerShip() == "bluebird")
		{
			myShipID = 2;
		}
		else
		{
			myShipID = 1;
		}
		// Placeholder shown until the code 1 list arrives or a request fails.
		listTxt = "Loading";
		StartCoroutine(LoadData(null));
	}

	public virtual void OnGUI()
	{
		float formTop = Screen.height * 0.45f;
		GUI.skin = menus;
		GUI.Box(new Rect(Screen.width / 2 - 160, formTop, 320, 210), GetText("gratz") + myPoints.ToString() + GetText("nick"));
		// Screens under 800 pixels tall get a slightly shorter ranking panel placed a little
		// lower.
		if (Screen.height < 800)
		{
			GUI.Box(new Rect(Screen.width * 0.5f - 150f, Screen.height * 0.08f, 300, 175), listTxt);
		}
		else
		{
			GUI.Box(new Rect(Screen.width * 0.5f - 150f, Screen.height * 0.075f, 300, 180), listTxt);
		}
		// Each button only swaps which already-fetched text is displayed; no request is made on
		// click.
		if (GUI.Button(new Rect(Screen.width * 0.5f - 160f, Screen.height * 0.025f, 100, 25), "BATTLERAY"))
		{
			listTxt = listLand;
		}
		if (GUI.Button(new Rect(Screen.width * 0.5f - 50f, Screen.height * 0.025f, 100, 25), "BLUEBIRD"))
		{
			listTxt = listMeri;
		}
		if (GUI.Button(new Rect(Screen.width * 0.5f + 60f, Screen.height * 0.025f, 100, 25), "LASERMARK"))
		{
			listTxt = listBork;
		}
		if (!saved)
		{
			GUILayout.BeginArea(new Rect(Screen.width * 0.5f - 150f, formTop + 180f, 300, 60));
			// Name input is capped at 25 characters and starts as the stored user name or a
			// localized prompt.
			myNick = GUILayout.TextField(myNick, 25);
			GUILayout.EndArea();
			if (GUI.Button(new Rect(Screen.width * 0.5f + 10f, formTop + 220f, 120, 40), GetText("confirm")))
			{
				Debug.Log("Gravando Dados no Sistema Nome [" + myNick + "] - Pontos [" + myPoints + "] - ShipCode[" + myShipID + "]");
				// Set before posting so the form disappears and the score cannot be submitted
				// twice.
				saved = true;
				mySys.SetUserName(myNick);
				// Started on the DAO's own component so the post runs under that object's
				// coroutines; the reload below waits for it, so the lists include the new score.
				StartCoroutine(LoadData(myDAO.StartCoroutine(myDAO.postScore(myNick, myPoints, myShipID))));
			}
			if (GUI.Button(new Rect(Screen.width * 0.5f - 130f, formTop + 220f, 120, 40), GetText("exit")))
			{
				if (mySys.IsFullVersion())
				{
					myLoadLevel.goNext("StartWindow");
				}
				else
				{
					myLoadLevel.goNext("BuyNow");
				}
			}
		}
		else
		{
			GUI.Box(new Rect(Screen.width * 0.5f - 80f, formTop + 240f, 160, 50), string.Empty);
			if (GUI.Button(new Rect(Screen.width * 0.5f - 60f, formTop + 245f, 120, 40), GetText("saved")))
			{
				if (mySys.IsFullVersion())
				{
					myLoadLevel.goNext("StartWindow");
				}
				else
				{
					myLoadLevel.goNext("BuyNow");
				}
			}
		}
	}

	/// <summary>
	/// Waits for the score post (or one frame without one), then fetches all three lists in
	/// parallel; they may finish in any order.
	/// </summary>
	public virtual IEnumerator LoadData(Coroutine post)
	{
		yield return post;
		StartCoroutine(LoadRecorde("1"));
		StartCoroutine(LoadRecorde("2"));
		StartCoroutine(LoadRecorde("3"));
	}

	public virtual IEnumerator LoadRecorde(string codNave)
	{
		string hash = "YOUR_SCORE_SERVER_KEY";
		string URL = "http://www.game.example/recordlandford.php";
		WWWForm form = new WWWForm();
		form.AddField("action", hash);
		form.AddField("shipcode", codNave);
		WWW w = new WWW(URL, form);
		yield return w;
		// Any failed request overwrites all three lists and the visible text with the failure
		// message, even lists that had already loaded.
		if (w.error != null)
		{
			Debug.Log(w.error);
			w.Dispose();
			listTxt = "Database connection failed.";
			listLand = listTxt;
			listMeri = listTxt;
			listBork = listTxt;
		}
		else
		{
			formText = w.text;
			w.Dispose();
			if (codNave == "2")
			{
				listMeri = formText;
			}
			else if (codNave == "3")
			{
				listBork = formText;
			}
			else
			{
				// Only the code 1 list replaces the visible text, making it the default view after
				// loading; the other codes wait for their button.
				listLand = formText;
				listTxt = listLand;
			}
		}
		// After a failure this logs whatever text an earlier request left, not the error.
		Debug.Log(formText);
	}

	public virtual string GetText(string str)
	{
		string result = null;
		if (mySys.GetLanguage() == EnumLanguage.englishUSA)
		{
			if (str == "gratz")
			{
				result = "\nCONGRATULATIONS \n\n\n NEW SCORE!\n\n";
			}
			else if (str == "nick")
			{
				result = "\n\n\nINSERT YOUR NAME";
			}
			else if (str == "confirm")
			{
				result = "CONFIRM";
			}
			else if (str == "exit")
			{
				result = "EXIT";
			}
			else if (str == "edit")
			{
				if (mySys.GetUserName() == string.Empty)
				{
					result = "Pilot Name . . .";
				}
				else
				{
					result = mySys.GetUserName();
				}
			}
			else
			{
				// Any key not matched above, such as "saved", falls through to the saved-record
				// label.
				result = "RECORD SAVED!";
			}
		}
		else
		{
			if (str == "gratz")
			{
				result = "\nPARABENS \n\n\n NOVO RECORDE!\n\n";
			}
			else if (str == "nick")
			{
				result = "\n\n\nDIGITE SEU NOME";
			}
			else if (str == "confirm")
			{
				result = "CONFIRMAR";
			}
			else if (str == "exit")
			{
				result = "SAIR";
			}
			else if (str == "edit")
			{
				if (mySys.GetUserName() == string.Empty)
				{
					result = "Nome do Piloto . . .";
				}
				else
				{
					result = mySys.GetUserName();
				}
			}
			else
			{
				result = "RECORDE SALVO!";
			}
		}
		return result;
	}
}
