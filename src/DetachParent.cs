/*
 * Unparents the object on Start, moving it to the scene root.
 */
using UnityEngine;

[System.Serializable]
public class DetachParent : MonoBehaviour {

	public virtual void Start () { transform.parent = null; }
}
