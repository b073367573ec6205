/*
 * Moves a room toward target along z by setting the speed of its child EnemyMove, and slides its
 * door pairs apart every frame. The first pair opens at once. The second pair opens only after
 * OpenSecondDoor runs as a coroutine, which also deactivates the whole room 25 seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Stage4RoomMove : MonoBehaviour
{
	public Transform target;

	public float goAceleration;

	public float maxSpeed;

	private Transform[] doors;

	private bool openSecondDoor;

	private EnemyMove enemyMove;

	public Stage4RoomMove()
	{
	}

	public virtual void Start()
	{
		enemyMove = (EnemyMove)GetComponentInChildren(typeof(EnemyMove));
		openSecondDoor = false;
		doors = new Transform[4];
		doors[0] = transform.FindChild("FirstDoorL").transform;
		doors[1] = transform.FindChild("FirstDoorR").transform;
		doors[2] = transform.FindChild("SecondDoorL").transform;
		doors[3] = transform.FindChild("SecondDoorR").transform;
	}

	public virtual void Update()
	{
		// While the target's z is below the room's, speed drops by goAceleration per second until
		// it reaches -maxSpeed; once the room reaches the target, it stops.
		if (!(target.position.z >= transform.position.z))
		{
			if (!(enemyMove.GetZspeed() <= maxSpeed * -1))
			{
				enemyMove.SetZspeed(enemyMove.GetZspeed() - Time.deltaTime * goAceleration);
			}
		}
		else
		{
			enemyMove.SetZspeed(0);
		}
		// Each left door moves in -x and each right door in +x, in world space at maxSpeed, until
		// its local x reaches -3 or 3.
		if (!(doors[0].localPosition.x <= -3))
		{
			Vector3 position = doors[0].position;
			position.x -= Time.deltaTime * maxSpeed;
			doors[0].position = position;
		}
		if (!(doors[1].localPosition.x >= 3))
		{
			Vector3 position = doors[1].position;
			position.x += Time.deltaTime * maxSpeed;
			doors[1].position = position;
		}
		if (!openSecondDoor)
		{
			return;
		}
		if (!(doors[2].localPosition.x <= -3))
		{
			Vector3 position = doors[2].position;
			position.x -= Time.deltaTime * maxSpeed;
			doors[2].position = position;
		}
		if (!(doors[3].localPosition.x >= 3))
		{
			Vector3 position = doors[3].position;
			position.x += Time.deltaTime * maxSpeed;
			doors[3].position = position;
		}
	}

	public virtual void SetTarget(Transform t)
	{
		target = t;
	}

	public virtual IEnumerator OpenSecondDoor()
	{
		openSecondDoor = true;
		yield return new WaitForSeconds(25);
		gameObject.SetActiveRecursively(false);
	}

	public virtual void Main()
	{
	}
}
