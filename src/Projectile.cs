/*
 * Moves the object along its own forward axis at velocity units per second, scaled by frame time.
 */
using UnityEngine;
[System.Serializable]
public class Projectile : UnityEngine.MonoBehaviour
{
	public float velocity;

	private UnityEngine.Vector3 fwd;

	public virtual void Update()
	{
		this.transform.Translate(UnityEngine.Vector3.forward * Time.deltaTime * this.velocity);
	}

	public virtual void Main()
	{
	}
}
