/*
 * Blinks the renderer, showing it for the first and last quarter of each duration-second period.
 */
using UnityEngine;
[System.Serializable]
public class PulseVisible : UnityEngine.MonoBehaviour
{
	public float duration;

	public PulseVisible()
	{
		this.duration = 1;
	}

	public virtual void Update()
	{
		var angle = Time.time / this.duration * 2 * 3.1415927f;
		var wave = Mathf.Cos(angle) * 0.5f + 0.5f;
		this.renderer.enabled = !(wave < 0.5f);
	}

	/// <summary>
	/// Leaves the renderer shown and stops the blinking by disabling this component.
	/// </summary>
	public virtual void Desliga()
	{
		this.renderer.enabled = true;
		this.enabled = false;
	}

	public virtual void Main()
	{
	}
}
