/*
 * Draws the in-game HUD each frame from values pulled from the shared DadosSys object and the
 * ChargeEnergy component on the same object: score, lives, weapon levels and a vertical energy
 * bar. Start caches both references, so OnGUI and Update depend on it having run first. On mobile
 * builds three weapon-level labels are drawn, with the active weapon shown in white and the others
 * tinted in their own colour; otherwise a single text line holds points and lives. Update makes
 * the energy bar pulse while energy is exactly 100.
 */
using System;
using System.Runtime;
using UnityEngine;

[Serializable]
public class GUIpontos : MonoBehaviour
{
	private DadosSys mySys
	;

	private string myPoints
	;

	private string myLives
	;

	private float myEnergy
	;

	private ChargeEnergy myCharge
	;

	private float alphaBar
	;

	private string pontosMsg
	;

	public GUISkin menus
	;

	public virtual void Start()
	{
		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent("DadosSys");
		myCharge = (ChargeEnergy)gameObject.GetComponent(typeof(ChargeEnergy));
		alphaBar = 1f;
	}

	public virtual void OnGUI()
	{
		GUI.skin = menus;
		myPoints = mySys.GetPontos().ToString();
		// Negative lives are displayed as "0" rather than as a minus count.
		if (mySys.GetLives() >= 0)
		{
			myLives = mySys.GetLives().ToString();
		}
		else
		{
			myLives = "0";
		}
		myEnergy = myCharge.GetEnergy();
		if (mySys.IsMobileVersion())
		{
			// The "Lv." number is the raw level divided by 100, so 250 shows Lv.2; WeaponLevel
			// supplies the progress text on the line below it.
			string redLabel = "  Lv." + Mathf.RoundToInt((float)(mySys.GetRedLevel() / 100)) + "\n " + WeaponLevel("GUIlvlRed");
			string greenLabel = "  Lv." + Mathf.RoundToInt((float)(mySys.GetGreenLevel() / 100)) + "\n " + WeaponLevel("GUIlvlGreen");
			string blueLabel = "  Lv." + Mathf.RoundToInt((float)(mySys.GetBlueLevel() / 100)) + "\n " + WeaponLevel("GUIlvlBlue");
			if (mySys.GetWeaponType() == EnumWeaponType.Red)
			{
				GUI.color = Color.white;
			}
			else
			{
				GUI.color = Color.red;
			}
			GUI.Box(new Rect(Screen.width * 0.53f, Screen.height * 0.841f, Screen.width * 0.2f, Screen.height * 0.2f), redLabel, "empty");
			if (mySys.GetWeaponType() == EnumWeaponType.Green)
			{
				GUI.color = Color.white;
			}
			else
			{
				GUI.color = Color.green;
			}
			GUI.Box(new Rect(Screen.width * 0.53f, Screen.height * 0.895f, Screen.width * 0.2f, Screen.height * 0.2f), greenLabel, "empty");
			if (mySys.GetWeaponType() == EnumWeaponType.Blue)
			{
				GUI.color = Color.white;
			}
			else
			{
				GUI.color = Color.blue;
			}
			GUI.Box(new Rect(Screen.width * 0.53f, Screen.height * 0.945f, Screen.width * 0.2f, Screen.height * 0.2f), blueLabel, "empty");
			GUI.color = Color.white;
			GUI.Box(new Rect(Screen.width * 0.82f, Screen.height * 0.007f, Screen.width * 0.2f, Screen.height * 0.2f), "x" + myLives, "empty");
			pontosMsg = GetText("points") + myPoints;
			GUI.Box(new Rect(Screen.width * 0.15f, Screen.height * 0.005f, Screen.width * 0.5f, Screen.height / 40), pontosMsg, "empty");
		}
		else
		{
			pontosMsg = GetText("points") + myPoints + GetText("lives") + myLives;
			GUI.Box(new Rect(Screen.width * 0.15f, Screen.height * 0.005f, Screen.width * 0.5f, Screen.height / 40), pontosMsg, "empty");
		}
		// Bar height scales energy 0..100 onto 212 pixels, e.g. energy 50 gives 106; the top edge
		// moves down as barHeight shrinks so the bar grows from the bottom of the plate.
		float barHeight = 212f * (myEnergy / 100f);
		// alphaBar is set in Update, and this colour applies to both boxes below, so at full
		// energy the bar and its plate pulse together.
		GUI.color = new Color(1, 1, 1, alphaBar);
		GUI.Box(new Rect(Screen.width * 0.015f, Screen.height / 2 + 212f - barHeight - 100f, 23, barHeight), string.Empty, "chargeBar");
		GUI.Box(new Rect(Screen.width * 0.015f, Screen.height / 2 - 100, 23, 212), string.Empty, "chargePlate");
	}

	public virtual void Update()
	{
		// Exact comparison: any energy below 100 restores full opacity at once.
		if (myCharge.GetEnergy() == 100)
		{
			AddAplphaBar(alphaBar);
		}
		else
		{
			alphaBar = 1f;
		}
	}

	/// <summary>
	/// Each call adds 0.03, and once the passed value reaches 1 it first drops back to 0.6, so at
	/// full energy the alpha cycles about 0.63, 0.66 ... 1.0 and restarts, a pulse whose speed
	/// depends on frame rate.
	/// </summary>
	public virtual float AddAplphaBar(float f)
	{
		if (!(f < 1f))
		{
			alphaBar = 0.6f;
		}
		alphaBar += 0.03f;
		return alphaBar;
	}

	public virtual string GetText(string str)
	{
		// Any key other than "points" gets the lives label, and any language other than US English
		// gets the Portuguese strings.
		string result = null;
		if (mySys.GetLanguage() == EnumLanguage.englishUSA)
		{
			if (str == "points")
			{
				result = "Points: ";
			}
			else
			{
				result = "   Lives: ";
			}
		}
		else
		{
			if (str == "points")
			{
				result = "Pontos: ";
			}
			else
			{
				result = "   Chances: ";
			}
		}
		return result;
	}

	public virtual string WeaponLevel(string guiName)
	{
		int level = 1;
		string result = null;
		// Any name other than the red or blue one reads the green level.
		if (guiName == "GUIlvlRed")
		{
			level = mySys.GetRedLevel();
		}
		else if (guiName == "GUIlvlBlue")
		{
			level = mySys.GetBlueLevel();
		}
		else
		{
			level = mySys.GetGreenLevel();
		}
		// Levels run in bands of 100 and the part above the band start is shown as a percentage,
		// e.g. 150 gives "50%", 250 gives "50%", 320 gives "20%"; 400 or more always reads "MAX".
		if (level >= 400)
		{
			level = 400;
			result = "MAX";
		}
		else if (level < 200)
		{
			level -= 100;
			result = level + "%";
		}
		else if (level < 300)
		{
			level -= 200;
			result = level + "%";
		}
		else
		{
			level -= 300;
			result = level + "%";
			// In the top band a weapon keeps showing progress only on its matching ship (red with
			// lasermark, blue with bluebird, green with battleray); on any other ship it reads
			// "MAX" from 300 on.
			if ((guiName == "GUIlvlRed" && mySys.GetPlayerShip() != "lasermark") || (guiName == "GUIlvlBlue" && mySys.GetPlayerShip() != "bluebird") || (guiName == "GUIlvlGreen" && mySys.GetPlayerShip() != "battleray"))
			{
				result = "MAX";
			}
		}
		return result;
	}
}
