/*
 * Moves the local position back and forth on the chosen axes around a stored origin, following a
 * sine wave with amplitude delta and angular speed speed.
 */
using UnityEngine;
[System.Serializable]
public class PulsePosition : UnityEngine.MonoBehaviour
{
	public bool moveX;

	public bool moveY;

	public bool moveZ;

	public float speed;

	public float delta;

	private UnityEngine.Vector3 originalPosition;

	private UnityEngine.Vector3 myVector;

	private float elapsed;

	public virtual void Start()
	{
		this.SetPos(this.transform.localPosition);
	}

	public virtual void Update()
	{
		this.elapsed = this.elapsed + Time.deltaTime;
		this.myVector = UnityEngine.Vector3.zero;
		// All three axes get the same offset; for example, speed 2 and delta 0.5 at elapsed 0.785
		// give sin(1.57)≈1, adding 0.5.
		this.myVector = this.myVector + new UnityEngine.Vector3(1, 1, 1) * Mathf.Sin(this.elapsed * this.speed) * this.delta;
		// Enabled axes are rewritten from originalPosition every frame, so changes made elsewhere
		// are lost unless SetPos gives a new origin.
		if (this.moveX)
		{
			UnityEngine.Vector3 v = this.transform.localPosition;
			v.x = originalPosition.x + this.myVector.x;
			this.transform.localPosition = v;
		}
		if (this.moveY)
		{
			UnityEngine.Vector3 v = this.transform.localPosition;
			v.y = originalPosition.y + this.myVector.y;
			this.transform.localPosition = v;
		}
		if (this.moveZ)
		{
			UnityEngine.Vector3 v = this.transform.localPosition;
			v.z = originalPosition.z + this.myVector.z;
			this.transform.localPosition = v;
		}
	}

	/// <summary>
	/// Sets a new origin and restarts the wave at zero offset.
	/// </summary>
	public virtual void SetPos(UnityEngine.Vector3 pos)
	{
		this.originalPosition = pos;
		this.elapsed = 0;
	}

	public virtual void Main()
	{
	}
}
