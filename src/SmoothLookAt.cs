/*
 * Turns this object toward target after each frame's movement, either easing by damping or
 * snapping at once; with no target it does nothing.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;

	public float damping;

	public bool smooth;

	public SmoothLookAt()
	{
		damping = 6f;
		smooth = true;
	}

	public virtual void LateUpdate()
	{
		if (target)
		{
			if (smooth)
			{
				Quaternion to = Quaternion.LookRotation(target.position - transform.position);
				// The Slerp fraction is deltaTime times damping, so at 60 fps with damping 6 each
				// frame covers about a tenth of the remaining angle.
				transform.rotation = Quaternion.Slerp(transform.rotation, to, Time.deltaTime * damping);
			}
			else
			{
				transform.LookAt(target);
			}
		}
	}

	public virtual void Start()
	{
		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
	}

	public virtual Transform GetTarget()
	{
		return target;
	}

	public virtual void SetTarget(Transform t)
	{
		target = t;
	}

	public virtual void Main()
	{
	}
}
