/*
 * Tracks a radiation value from 0 to 100 that rises while radioactive rocks are present and decays
 * otherwise, draws it as a bar on the right edge, and kills the player when it reaches 100. The
 * rock pool is looked up one second after Start, and until then no counting happens, so the value
 * stays at 0.
 */
using System;
using System.Collections;
using System.Runtime;
using UnityEngine;

[Serializable]
public class GUIradiation : MonoBehaviour
{
	public float radiation
	;

	public int radRockCounter
	;

	public GUISkin guiSkin
	;

	private Transform poolRadiationRock
	;

	public virtual void Start()
	{
		radiation = 0;
		radRockCounter = 0;
		StartCoroutine(SetPoolRock());
	}

	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		float barHeight = 212f * (radiation / 100f);
		GUI.Box(new Rect(Screen.width * 0.95f, Screen.height * 0.5f + (212f - barHeight) - 100f, 23, barHeight), string.Empty, "chargeRadiationBar");
		GUI.Box(new Rect(Screen.width * 0.94f, Screen.height * 0.5f - 100f, 23, 212), string.Empty, "radiationPlate");
	}

	public virtual void Update()
	{
		CountRadiation();
		if (radRockCounter > 0)
		{
			// Rises by the rock count per second, e.g. two rocks fill an empty meter in 50
			// seconds; with none it falls 5 per second.
			radiation += radRockCounter * Time.deltaTime;
		}
		else
		{
			radiation -= 5f * Time.deltaTime;
		}
		SetRadiation(radiation);
		// SetRadiation clamps to 100, so this exact test fires as soon as the value would have
		// passed the limit.
		if (radiation == 100f)
		{
			KillPlayer();
		}
	}

	public virtual void KillPlayer()
	{
		PlayerCollisions playerCollisions = null;
		if (GameObject.FindGameObjectWithTag("Player"))
		{
			playerCollisions = (PlayerCollisions)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerCollisions));
		}
		if (playerCollisions && !playerCollisions.GetInvencible())
		{
			playerCollisions.death();
			GameObject textBox = (GameObject)Instantiate(Resources.Load("TextBox"), Vector3.zero, Quaternion.identity);
			((GUIstageClear)textBox.GetComponent(typeof(GUIstageClear))).SetMessage("LETHAL RADIATION!");
		}
		// The reset happens even when the player is invincible or absent, so the meter restarts
		// instead of triggering again every frame.
		SetRadiation(0);
	}

	public virtual void CountRadiation()
	{
		if (poolRadiationRock)
		{
			Component[] componentsInChildren = poolRadiationRock.GetComponentsInChildren(typeof(Transform));
			// Counts every Transform under the pool, the pool's own included; the cast truncates
			// toward zero, e.g. 5 transforms give (int)1.5 = 1 and the pool alone gives (int)-0.5
			// = 0.
			radRockCounter = (int)(componentsInChildren.Length * 0.5f - 1f);
		}
	}

	public virtual void SetRadiation(float rad)
	{
		if (!(rad <= 100f))
		{
			rad = 100f;
		}
		if (!(rad >= 0f))
		{
			rad = 0f;
		}
		radiation = rad;
	}

	public virtual IEnumerator SetPoolRock()
	{
		yield return new WaitForSeconds(1);
		poolRadiationRock = GameObject.Find("PoolRockRad").transform;
	}
}
