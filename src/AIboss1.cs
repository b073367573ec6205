/*
 * Moves a boss through the EnemyMove on its children. Forward motion stops once z drops below 70.
 */
using UnityEngine;

[System.Serializable]
public class AIboss1 : MonoBehaviour
{
	private float myPosZ;
	private EnemyMove myMove;

	public virtual void Start ()
	{
		myMove = (EnemyMove)GetComponentInChildren(typeof(EnemyMove));
	}

	public virtual void Update ()
	{
		if (transform.position.z < 70) {
			if (myMove.GetZspeed () != 0)
				myMove.SetZspeed (0);

		}
		// At x past ±15 the x speed is set to point back toward the centre, so the boss sweeps
		// from side to side.
		if (transform.position.x < -15 ) {
				if (myMove.GetXspeed () !=2) {
					myMove.SetXspeed (2);
				}
        }
        else if (transform.position.x > 15 ) {
					if (myMove.GetXspeed () !=-2) {
					myMove.SetXspeed (-2);
					}
		}

	}

}
