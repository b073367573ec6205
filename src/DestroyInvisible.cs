/*
 * Destroys modelo on any frame this renderer is not visible to any camera.
 */
using UnityEngine;

[System.Serializable]
public class DestroyInvisible : MonoBehaviour {
	
	public GameObject modelo;

	public virtual void Update () {
		if(!renderer.isVisible) Destroy(modelo);
	}
}
