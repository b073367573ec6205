/*
 * Each frame looks for the object tagged Player. Once the player comes within detectionRange, it
 * accelerates EnemyMove's x and z speeds toward them, each capped near plus or minus maxSpeed.
 * With no player present, it resets and moves at a fixed z speed.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveToPlayer : MonoBehaviour
{
	public string targetName;
	
	public float dist;
	
	public float detectionRange;
	
	public float goAceleration;
	
	public float maxSpeed;
	
	/// <summary>
	/// Becomes true on first detection and stays true until no player is found.
	/// </summary>
	private bool go;
	
	private EnemyMove enemyMove;
	
	public virtual void Start ()
	{
		enemyMove = ((EnemyMove) (GetComponentInChildren(typeof(EnemyMove))));
		go = false;
	}
	
	public virtual void Update ()
	{
		GameObject target = GameObject.FindGameObjectWithTag("Player");
		// Clamps the inspector value to zero or more every frame.
		SetDetectionRange(detectionRange);
		if (target)
		{
			targetName = target.name;
			dist = Vector3.Distance(target.transform.position, transform.position);
			if (!go)
			{
				// The player must be strictly closer than detectionRange.
				if (!(dist >= detectionRange))
				{
					go = true;
				}
			}
			if (go)
			{
				if (target.transform.position.x >= transform.position.x)
				{
					// The cap is checked before adding, so one step can overshoot it. With
					// maxSpeed 5, speed 4.9, acceleration 10 and a frame time of 0.02, the speed
					// becomes 5.1.
					if (!(enemyMove.GetXspeed() >= maxSpeed))
					{
						enemyMove.SetXspeed(enemyMove.GetXspeed() + Time.deltaTime * goAceleration);
					}
				}
				else
				{
					if (!(enemyMove.GetXspeed() <= maxSpeed * -1))
					{
						enemyMove.SetXspeed(enemyMove.GetXspeed() - Time.deltaTime * goAceleration);
					}
				}
				if (target.transform.position.z >= transform.position.z)
				{
					if (!(enemyMove.GetZspeed() >= maxSpeed))
					{
						enemyMove.SetZspeed(enemyMove.GetZspeed() + Time.deltaTime * goAceleration);
					}
				}
				else
				{
					if (!(enemyMove.GetZspeed() <= maxSpeed * -1))
					{
						enemyMove.SetZspeed(enemyMove.GetZspeed() - Time.deltaTime * goAceleration);
					}
				}
			}
		}
		else
		{
			// Clearing go means the player must be detected again before chasing resumes.
			targetName = "No Target";
			go = false;
			enemyMove.SetZspeed(-6.0F);
			enemyMove.SetXspeed(0.0F);
		}
	}
	
	public virtual void SetDetectionRange (float f)
	{
		if (!(f >= 0))
		{
			f = 0;
		}
		detectionRange = f;
	}

    public virtual void SetGoAceleration (float f)
	{
		// A negative acceleration is stored as 0.
		if (!(f >= 0))
		{
			f = 0;
		}
		goAceleration = f;
	}

    public virtual void Main ()
	{
	}
}
