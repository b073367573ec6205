/*
 * Eases the object's rotation toward a stored target every frame. That target starts as the
 * rotation at enable time. After timeDelay seconds it switches to face the direction of
 * targetRotation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChangeRotationInTime : MonoBehaviour
{
	public Vector3 targetRotation;
	public float timeDelay;
	public float damping = 6.0f;
	Quaternion rot;
	bool once;
	
	public virtual void OnEnable ()
	{
		rot = gameObject.transform.rotation;
		once = false;
	}
	
	public virtual void Update ()
	{
		// The once flag keeps a new coroutine from starting every frame.
		if (!once)
			StartCoroutine(Change());
		gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, rot, Time.deltaTime * damping);
	}
	
	public virtual IEnumerator Change ()
	{
		once = true;
		yield return new WaitForSeconds(timeDelay);
		rot = Quaternion.LookRotation(targetRotation);
	}
	
}
