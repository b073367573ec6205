/*
 * Moves a boss along -z at 6 units per second until z reaches 50, then marks it in position and
 * enables its PulsePosition component. This happens only once because the flag is never cleared.
 * The health bar is fed each frame, and its maximum is set one frame after Start.
 */
using System;
using UnityEngine;

[Serializable]
public class AIBossTriStar : MonoBehaviour
{
	private bool inPosition;

	private GUIenemyHealth enemyHealth;

	private EnemyData enemyData;

	public virtual void Start()
	{
		enemyHealth = (GUIenemyHealth)GameObject.Find("/FaseDados").GetComponent(typeof(GUIenemyHealth));
		enemyData = (EnemyData)GetComponent(typeof(EnemyData));
		inPosition = false;
		StartCoroutine(ActiveHealthBar());
	}

	public virtual void Update()
	{
		enemyHealth.SetCurHealth(enemyData.GetHitPoints());
		if (!inPosition)
		{
			if (!(transform.position.z <= 50f))
			{
				Vector3 position = transform.position;
				position.z -= Time.deltaTime * 6f;
				transform.position = position;
			}
			else
			{
				inPosition = true;
				((PulsePosition)GetComponent(typeof(PulsePosition))).enabled = true;
			}
		}
	}

	public virtual System.Collections.IEnumerator ActiveHealthBar()
	{
		yield return null;
		enemyHealth.SetMaxHealth(enemyData.GetResetHitPoints());
		enemyHealth.SetIsEnabled(true);
	}

	public virtual void Main()
	{
	}
}
