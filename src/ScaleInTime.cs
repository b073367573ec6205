/*
 * Sets the object to initialScale, then each frame changes all three scale axes by speed per
 * second toward finalScale until x reaches its target.
 */
using UnityEngine;
[System.Serializable]
public class ScaleInTime : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 initialScale;

	public UnityEngine.Vector3 finalScale;

	public float speed;

	private bool grow;

	public virtual void Start()
	{
		// Direction comes from initialScale, the scale it starts at, and only x decides it.
		if (!(this.initialScale.x >= this.finalScale.x))
		{
			this.grow = true;
		}
		// This replaces whatever scale the object had in the scene.
		this.transform.localScale = this.initialScale;
	}

	public virtual void Update()
	{
		if (this.grow)
		{
			// Only x is tested, so y and z stop wherever x stops; for example, initial (1,2,1),
			// final (3,3,3) stops with y near 4, and the last step can pass the target by one
			// frame's amount.
			if (!(this.transform.localScale.x >= this.finalScale.x))
			{
				UnityEngine.Vector3 v = this.transform.localScale;
				v.x += this.speed * Time.deltaTime;
				this.transform.localScale = v;
				v = this.transform.localScale;
				v.y += this.speed * Time.deltaTime;
				this.transform.localScale = v;
				v = this.transform.localScale;
				v.z += this.speed * Time.deltaTime;
				this.transform.localScale = v;
			}
		}
		else if (!(this.transform.localScale.x <= this.finalScale.x))
		{
			UnityEngine.Vector3 v = this.transform.localScale;
			v.x -= this.speed * Time.deltaTime;
			this.transform.localScale = v;
			v = this.transform.localScale;
			v.y -= this.speed * Time.deltaTime;
			this.transform.localScale = v;
			v = this.transform.localScale;
			v.z -= this.speed * Time.deltaTime;
			this.transform.localScale = v;
		}
	}

	public virtual void Main()
	{
	}
}
