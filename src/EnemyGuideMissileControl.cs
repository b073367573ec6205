/*
 * Homes a missile on the object tagged Player by changing its EnemyMove speeds and turning it
 * toward the target. Until a player is found it speeds up toward negative z, down to -30. Once a
 * target exists, z speed ramps toward the player's side within ±30. x speed ramps by 20 per second
 * within ±20. Touching the player deals 10 to the missile's own EnemyData.
 */
using UnityEngine;

[System.Serializable]
public class EnemyGuideMissileControl : MonoBehaviour
{
	public float speed;
	Transform target;
	public float damping = 6.0f;

	private EnemyMove myMove;
	public virtual void Start ()
	{
		myMove = (EnemyMove)GetComponent(typeof(EnemyMove));
		myMove.SetZspeed(-20);

	}

	public virtual void LateUpdate ()
	{
		// Lookup repeats each frame while there is no target, including after the player object is
		// destroyed.
		if (!target){
			if (GameObject.FindGameObjectWithTag("Player"))
				target = (Transform)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Transform));
			if (myMove.GetZspeed() > -30)
				myMove.SetZspeed(myMove.GetZspeed() - speed * Time.deltaTime);
            
		}
		if (target)
		{
			SpeedXtoTarget();
			Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			//perseguidor
			if (target.position.z < transform.position.z) {
					if (myMove.GetZspeed() > -30)
						myMove.SetZspeed(myMove.GetZspeed() - speed * Time.deltaTime);
				
			}
			else if (myMove.GetZspeed() < 30) {
                    myMove.SetZspeed(myMove.GetZspeed() + speed * Time.deltaTime);
			}

		}
	}

	public virtual void SpeedXtoTarget ()
	{
		float xSpeed = myMove.GetXspeed();
        if (target.position.x < transform.position.x)
		{
			xSpeed -= 20 * Time.deltaTime;
			// E.g. xSpeed -19.9 with deltaTime 0.02 becomes -20.3, clamped to -20.
			if (xSpeed < -20)
				xSpeed = -20;
			SetXspeed(xSpeed);
		}
		else if (target.position.x > transform.position.x)
		{
			xSpeed += 20 * Time.deltaTime;
			if (xSpeed > 20)
				xSpeed = 20;
			SetXspeed(xSpeed);
		}
	}

	public virtual void OnTriggerEnter (Collider collisionInfo)
	{
		if (collisionInfo.gameObject.tag == "Player")
		{	
			((EnemyData)gameObject.GetComponent(typeof(EnemyData))).GotHit(10);
		}
	}
	
	public virtual void SetXspeed (float f)
	{
		((EnemyMove)GetComponent(typeof(EnemyMove))).SetXspeed(f);
	}
}
