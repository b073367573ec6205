/*
 * Destroys the object on the first frame it has no children.
 */
using UnityEngine;

[System.Serializable]
public class DestroyEmpty : MonoBehaviour {

	public virtual void Update () {
		if(transform.childCount==0) Destroy(gameObject);
	}
}
