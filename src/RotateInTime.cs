/*
 * Spins the object about its local axes at rotateX, rotateY and rotateZ degrees per second, scaled
 * by frame time.
 */
using UnityEngine;
[System.Serializable]
public class RotateInTime : UnityEngine.MonoBehaviour
{
	public float rotateX;

	public float rotateY;

	public float rotateZ;

	public virtual void Update()
	{
		this.transform.Rotate(new UnityEngine.Vector3(this.rotateX, this.rotateY, this.rotateZ) * Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
