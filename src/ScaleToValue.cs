/*
 * Moves each local-scale axis on its own toward finalScaleX, Y or Z at speed units per second,
 * with the direction of each axis fixed at Start. An axis whose target is zero is never changed.
 * OnEnable restores the captured starting scale, so disabling and enabling the object replays the
 * change.
 */
using UnityEngine;
[System.Serializable]
public class ScaleToValue : UnityEngine.MonoBehaviour
{
	public float finalScaleX;

	public float finalScaleY;

	public float finalScaleZ;

	public float speed;

	private bool growX;

	private bool growY;

	private bool growZ;

	/// <summary>
	/// Captured in Start; because OnEnable runs before the first Start, the first OnEnable finds
	/// this at zero and skips the restore.
	/// </summary>
	private UnityEngine.Vector3 resetScale;

	public virtual void Start()
	{
		this.resetScale = this.transform.localScale;
		// An axis grows only when its start is strictly below the target; an equal start counts as
		// shrinking, which then does nothing because the value is not above the target.
		if (!(this.transform.localScale.x >= this.finalScaleX))
		{
			this.growX = true;
		}
		else
		{
			this.growX = false;
		}
		if (!(this.transform.localScale.y >= this.finalScaleY))
		{
			this.growY = true;
		}
		else
		{
			this.growY = false;
		}
		if (!(this.transform.localScale.z >= this.finalScaleZ))
		{
			this.growZ = true;
		}
		else
		{
			this.growZ = false;
		}
	}

	public virtual void Update()
	{
		// Growth has no clamp, so an axis can end above its target by one frame's step; for
		// example, 0.98 plus a 0.05 step gives 1.03 for a target of 1, and it stays there because
		// the shrink branches need the flag false.
		if (!(this.transform.localScale.x >= this.finalScaleX))
		{
			if (this.growX)
			{
				// A zero target leaves this axis untouched, so 0 can't act as a goal scale.
				if (this.finalScaleX != 0)
				{
					UnityEngine.Vector3 v = this.transform.localScale;
					v.x += this.speed * Time.deltaTime;
					this.transform.localScale = v;
				}
			}
		}
		if (!(this.transform.localScale.y >= this.finalScaleY))
		{
			if (this.growY)
			{
				if (this.finalScaleY != 0)
				{
					UnityEngine.Vector3 v = this.transform.localScale;
					v.y += this.speed * Time.deltaTime;
					this.transform.localScale = v;
				}
			}
		}
		if (!(this.transform.localScale.z >= this.finalScaleZ))
		{
			if (this.growZ)
			{
				if (this.finalScaleZ != 0)
				{
					UnityEngine.Vector3 v = this.transform.localScale;
					v.z += this.speed * Time.deltaTime;
					this.transform.localScale = v;
				}
			}
		}
		// Shrinking mirrors growing for axes flagged as not growing, and an undershoot below the
		// target is likewise left as it is.
		if (!(this.transform.localScale.x <= this.finalScaleX))
		{
			if (!this.growX)
			{
				if (this.finalScaleX != 0)
				{
					UnityEngine.Vector3 v = this.transform.localScale;
					v.x -= this.speed * Time.deltaTime;
					this.transform.localScale = v;
				}
			}
		}
		if (!(this.transform.localScale.y <= this.finalScaleY))
		{
			if (!this.growY)
			{
				if (this.finalScaleY != 0)
				{
					UnityEngine.Vector3 v = this.transform.localScale;
					v.y -= this.speed * Time.deltaTime;
					this.transform.localScale = v;
				}
			}
		}
		if (!(this.transform.localScale.z <= this.finalScaleZ))
		{
			if (!this.growZ)
			{
				if (this.finalScaleZ != 0)
				{
					UnityEngine.Vector3 v = this.transform.localScale;
					v.z -= this.speed * Time.deltaTime;
					this.transform.localScale = v;
				}
			}
		}
	}

	public virtual void OnEnable()
	{
		if (this.resetScale != UnityEngine.Vector3.zero)
		{
			this.transform.localScale = this.resetScale;
		}
	}

	public virtual void Main()
	{
	}
}
