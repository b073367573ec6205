/*
 * Destroys the object tempo seconds after Start; setTempo has no effect once the wait has begun.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DestroyTime : MonoBehaviour {
	
	public float tempo;

	public virtual IEnumerator Start () {
		yield return new WaitForSeconds (tempo);
		Destroy(gameObject);
	}
	
	public virtual void setTempo (float t) { tempo = t; }
}
