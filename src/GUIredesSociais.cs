/*
 * Draws the network-points information screen: a text panel that differs between full and other
 * versions, a status line, three buttons that open social and store pages in the browser, and a
 * back button. Until SetShowMe(true) is called the status line reads the connecting message and no
 * back button is drawn. Pressing back starts a fade and, two seconds later, loads the start
 * window, with backOnce keeping repeated clicks from starting it again. Texts come from GetText in
 * US English or Portuguese according to the system language.
 */
using System;
using System.Collections;
using System.Runtime;
using UnityEngine;

[Serializable]
public class GUIredesSociais : MonoBehaviour
{
	private float followerFace
	;

	private float followerTwit
	;

	private float networkPointsMax
	;

	private float networkPointsBarLeght
	;

	private LoadLevel myLoadLevel
	;

	private DadosSys mySys
	;

	private bool backOnce
	;

	private bool showMe
	;

	public GUISkin menus
	;

	public virtual void Start()
	{
		myLoadLevel = (LoadLevel)GameObject.Find("FaseDados").GetComponent(
			typeof(LoadLevel));
		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		networkPointsMax = 2000f;
		backOnce = false;
		showMe = false;
	}

	public virtual void OnGUI()
	{
		GUI.skin = menus;
		if (mySys.IsFullVersion())
		{
			GUI.Box(new Rect(Screen.width * 0.5f - 200f, 5, 400, 125), GetText("npf"));
		}
		else
		{
			GUI.Box(new Rect(Screen.width * 0.5f - 200f, 5, 400, 125), GetText("np"));
		}
		if (showMe)
		{
			if (mySys.IsFullVersion())
			{
				GUI.Box(new Rect(Screen.width * 0.5f - 145f, Screen.height * 0.43f, 300, 25), GetText("pointsf"), "empty");
			}
			else
			{
				GUI.Box(new Rect(Screen.width * 0.5f - 145f, Screen.height * 0.43f, 300, 25), GetText("points"), "empty");
			}
			// The click is evaluated before backOnce, so later clicks are still consumed by the
			// button but ignored.
			if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height - 55f, Screen.width * 0.9f, 50), GetText("back")) && !backOnce)
			{
				StartCoroutine(goNext());
			}
		}
		else
		{
			GUI.Box(new Rect(Screen.width * 0.5f - 145f, Screen.height * 0.43f, 300, 25), GetText("connect"), "empty");
		}
		// Each link button is 30% of screen width wide and twice that tall, placed at 2%, 35% and
		// 68% across the screen.
		float linkWidth = Screen.width * 0.3f;
		if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.47f, linkWidth, linkWidth * 2f), string.Empty, "linkTwitter"))
		{
			Application.OpenURL("http://www.twitter.com/@ExampleGameStudio");
		}
		if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.47f, linkWidth, linkWidth * 2f), string.Empty, "linkGoogle"))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
		}
		if (GUI.Button(new Rect(Screen.width * 0.68f, Screen.height * 0.47f, linkWidth, linkWidth * 2f), string.Empty, "linkFacebook"))
		{
			Application.OpenURL("http://www.facebook.com/pages/ExampleGameStudio/YOUR_PAGE_ID");
		}
	}

	public virtual IEnumerator goNext()
	{
		// Set first so clicks during the two-second fade cannot start a second transition.
		backOnce = true;
		myLoadLevel.FadeOut();
		yield return new WaitForSeconds(2);
		myLoadLevel.goNext("StartWindow");
	}

	public virtual float GetNetworkPointsBarLeght()
	{
		return networkPointsBarLeght;
	}

	/// <summary>
	/// Returns null for unknown keys; the "points" text reads the current network points on every
	/// call, so it updates while the screen is shown.
	/// </summary>
	public virtual string GetText(string str)
	{
		string result = null;
		if (mySys.GetLanguage() == EnumLanguage.englishUSA)
		{
			if (str == "np")
			{
				result = "NETWORK POINTS\n\n" + "Follow us on TWITTER and like us on\n" + "FACEBOOK to raise the Network Points of\n" + "Battleray Starfighter and unlock extra\n" + "content for BETA version of the game!\n" + "Access: www.game.example";
			}
			else if (str == "npf")
			{
				result = "THANK YOU FOR PLAYING BATTLERAY!\n\n" + "This full version have all content\n" + "unlocked. Three ships, ten levels\n" + "and unique storyline for each pilot.\n" + "To view the online ranking acess:\n" + "www.game.example";
			}
			else if (str == "back")
			{
				result = "BACK";
			}
			else if (str == "connect")
			{
				result = "Connecting to server.";
			}
			else if (str == "points")
			{
				result = "NETWORK POINTS: " + mySys.GetNetworkPoints().ToString();
			}
			else if (str == "pointsf")
			{
				result = "FULL VERSION";
			}
		}
		else
		{
			if (str == "np")
			{
				result = "NETWORK POINTS\n\n" + "Siga-nos no TWITTER e curta nossa página\n" + "no FACEBOOK para aumentar os Network Points\n" + "do Battleray Starfighter e libere conteúdo\n" + "extra para a versão BETA do jogo!\n" + "Acesse: www.game.example";
			}
			else if (str == "npf")
			{
				result = "OBRIGADO POR JOGAR O BATTLERAY!\n\n" + "Esta versão completa possui todo o\n" + "conteúdo. Três naves, dez níveis\n" + "e um enredo único para cada herói.\n" + "Acesse o ranking online em:\n" + "www.game.example";
			}
			else if (str == "back")
			{
				result = "VOLTAR";
			}
			else if (str == "connect")
			{
				result = "Conectando ao servidor.";
			}
			else if (str == "points")
			{
				result = "NETWORK POINTS: " + mySys.GetNetworkPoints().ToString();
			}
			else if (str == "pointsf")
			{
				result = "VERSÃO COMPLETA";
			}
		}
		return result;
	}

	/// <summary>
	/// Setting true replaces the connecting message with the points line and makes the back button
	/// appear.
	/// </summary>
	public virtual void SetShowMe(bool b)
	{
		showMe = b;
	}
}
