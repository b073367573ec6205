/*
 * Deactivates the object on the first frame it has no children.
 */
using UnityEngine;

[System.Serializable]
public class DeactivityEmpty : MonoBehaviour {


	public virtual void Update () {
		if(transform.childCount==0) gameObject.SetActiveRecursively(false);
	}
}
