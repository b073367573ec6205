/*
 * Handles a projectile's trigger contacts. It damages enemies or the player depending on which tag
 * the shot targets, and damages coloured boxes only when the shot's colour matches. Each path that
 * removes the shot first calls myDestroy, which stops its particles, detaches its flames and
 * spawns an explosion.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class ShotHit : MonoBehaviour
{
	public int power;

	public string myTargetTag;

	public int myColorType;

	public GameObject explosion;

	private EnemyData myEnemy;

	private DadosSys mySys;

	private PlayerCollisions myPlayerCol;

	public ShotHit()
	{
	}

	public virtual void Start()
	{
		if (myTargetTag == "Player")
		{
			// Shots aimed at the player get colour 3, which matches none of the box colours below.
			myColorType = 3;
		}
	}

	public virtual void OnTriggerEnter(Collider collisionInfo)
	{
		if (collisionInfo.gameObject.tag == "enemy" && myTargetTag == "enemy")
		{
			myEnemy = (collisionInfo.gameObject.GetComponent("EnemyData") as EnemyData);
			// The shot survives the hit unless GotHit returns at least power.
			if (myEnemy.GotHit(power) >= power)
			{
				UnityEngine.Object.Destroy(gameObject);
				myDestroy();
			}
		}
		if (collisionInfo.gameObject.tag == "Player" && myTargetTag == "Player")
		{
			mySys = (GameObject.Find("Sistema").GetComponent("DadosSys") as DadosSys);
			myPlayerCol = (PlayerCollisions)collisionInfo.gameObject.GetComponent(typeof(PlayerCollisions));
			// The player dies only when the defense reported by DadosSys on the Sistema object is
			// not above power; otherwise the shot is left in place.
			if (mySys.GetShipDefense() <= power)
			{
				myPlayerCol.death();
				myDestroy();
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		if (collisionInfo.gameObject.tag == "wall")
		{
			string boxName = collisionInfo.gameObject.name;
			if (boxName == "BoxGreen" || boxName == "BoxBlue" || boxName == "BoxRed")
			{
				if (gameObject.tag == "playerShot")
				{
					myEnemy = (collisionInfo.gameObject.GetComponent("EnemyData") as EnemyData);
					// Colour 0 matches green, 1 matches blue and 2 matches red.
					if ((boxName == "BoxGreen" && myColorType == 0) || (boxName == "BoxBlue" && myColorType == 1) || (boxName == "BoxRed" && myColorType == 2))
					{
						myEnemy.GotHit(power);
					}
				}
			}
			// Any wall contact removes the shot, whether or not a box took damage.
			myDestroy();
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void myDestroy()
	{
		ParticleSystem particleSystem = (ParticleSystem)GetComponentInChildren(typeof(ParticleSystem));
		if (particleSystem)
		{
			particleSystem.enableEmission = false;
			Transform flames = transform.Find("flames");
			if (flames != null)
			{
				// Unparenting lets the flames outlive the destroyed shot.
				flames.parent = null;
			}
		}
		if (explosion != null)
		{
			UnityEngine.Object.Instantiate(Resources.Load("_Explosions/" + explosion.name), base.gameObject.transform.position, base.gameObject.transform.rotation);
		}
	}

	public virtual void Main()
	{
	}
}
