/*
 * Adds to the starting local scale a uniform amount that ping-pongs between 0 and delta over
 * global time.
 */
using UnityEngine;
[System.Serializable]
public class PulseSize : UnityEngine.MonoBehaviour
{
	public float speed;

	public float delta;

	private UnityEngine.Vector3 originalScale;

	private UnityEngine.Vector3 myVector;

	public virtual void Start()
	{
		this.originalScale = this.transform.localScale;
	}

	public virtual void Update()
	{
		// With a positive delta, the offset stays between 0 and delta, so the object only grows
		// above originalScale.
		this.myVector = new UnityEngine.Vector3(1, 1, 1) * Mathf.PingPong(Time.time * this.speed, this.delta);
		this.transform.localScale = this.originalScale + this.myVector;
	}

	public virtual void Main()
	{
	}
}
