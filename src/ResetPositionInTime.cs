/*
 * Snaps each world-position axis back to its starting value once it passes finalPosition; this
 * component never moves the object forward, it only resets axes that have gone beyond the target.
 */
using UnityEngine;
[System.Serializable]
public class ResetPositionInTime : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 finalPosition;

	private UnityEngine.Vector3 initialPosition;

	private bool isXBigger;

	private bool isYBigger;

	private bool isZBigger;

	/// <summary>
	/// For each axis, the flag records whether the start is at or above the target, which decides
	/// which side counts as passed.
	/// </summary>
	public virtual void Start()
	{
		this.initialPosition = this.transform.position;
		if (!(this.initialPosition.x < this.finalPosition.x))
		{
			this.isXBigger = true;
		}
		else
		{
			this.isXBigger = false;
		}
		if (!(this.initialPosition.y < this.finalPosition.y))
		{
			this.isYBigger = true;
		}
		else
		{
			this.isYBigger = false;
		}
		if (!(this.initialPosition.z < this.finalPosition.z))
		{
			this.isZBigger = true;
		}
		else
		{
			this.isZBigger = false;
		}
	}

	public virtual void Update()
	{
		// Axes that started at or above the target reset once they fall below it; for example,
		// start x 10 and final x 0 turn x -0.1 back into 10.
		if (this.isXBigger)
		{
			if (!(this.transform.position.x >= this.finalPosition.x))
			{
				UnityEngine.Vector3 v = this.transform.position;
				v.x = this.initialPosition.x;
				this.transform.position = v;
			}
		}
		if (this.isYBigger)
		{
			if (!(this.transform.position.y >= this.finalPosition.y))
			{
				UnityEngine.Vector3 v = this.transform.position;
				v.y = this.initialPosition.y;
				this.transform.position = v;
			}
		}
		if (this.isZBigger)
		{
			if (!(this.transform.position.z >= this.finalPosition.z))
			{
				UnityEngine.Vector3 v = this.transform.position;
				v.z = this.initialPosition.z;
				this.transform.position = v;
			}
		}
		// Axes that started below the target reset once they go above it; an axis whose start
		// equals the target was flagged as bigger, so it resets only when it drops below.
		if (!this.isXBigger)
		{
			if (!(this.transform.position.x <= this.finalPosition.x))
			{
				UnityEngine.Vector3 v = this.transform.position;
				v.x = this.initialPosition.x;
				this.transform.position = v;
			}
		}
		if (!this.isYBigger)
		{
			if (!(this.transform.position.y <= this.finalPosition.y))
			{
				UnityEngine.Vector3 v = this.transform.position;
				v.y = this.initialPosition.y;
				this.transform.position = v;
			}
		}
		if (!this.isZBigger)
		{
			if (!(this.transform.position.z <= this.finalPosition.z))
			{
				UnityEngine.Vector3 v = this.transform.position;
				v.z = this.initialPosition.z;
				this.transform.position = v;
			}
		}
	}

	public virtual void Main()
	{
	}
}
