/*
 * Keeps the child SmoothLookAt aimed at the Player-tagged object, assigning the target again
 * whenever it has none.
 */
using UnityEngine;

public class AIRotateCannon : MonoBehaviour {
	public EnemyShoot weapon;
	public SmoothLookAt myLookAt;

	public void Start () {
		myLookAt = GetComponentInChildren<SmoothLookAt>();
	}
	
	public void Update () {
		if ( myLookAt.target == null && GameObject.FindWithTag("Player") )
			myLookAt.target = GameObject.FindWithTag("Player").gameObject.transform;
	}
}
