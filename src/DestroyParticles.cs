/*
 * Destroys the object once its particle system has no live particles; objects without one are left
 * alone.
 */
using UnityEngine;

[System.Serializable]
public class DestroyParticles : MonoBehaviour {

	public virtual void LateUpdate () {
		
		if(particleSystem != null) {
			if (particleSystem.particleCount == 0) Destroy(gameObject);
		}
	}
}
