/*
 * Every time the object is enabled, waits tempo seconds, then moves it under "_Pool", sets its y
 * to 400 and deactivates it with all children.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DeactiveInTime : MonoBehaviour {
	
	public float tempo;
	
	public virtual void OnEnable () {
		StartCoroutine(Deactive());
	}
	
	public virtual IEnumerator Deactive () {
		yield return new WaitForSeconds (tempo);
		transform.parent = GameObject.Find("_Pool").transform;
		Vector3 pos = transform.position;
		pos.y = 400;
		transform.position = pos;
		gameObject.SetActiveRecursively(false);
	}

	public virtual void setTempo (float t) { tempo = t; }
}
