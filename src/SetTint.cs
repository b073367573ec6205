/*
 * At start, sets the "_TintColor" property of this renderer's material to col.
 */
using UnityEngine;
[System.Serializable]
public class SetTint : UnityEngine.MonoBehaviour
{
	public UnityEngine.Color col;

	public virtual void Start()
	{
		this.renderer.material.SetColor("_TintColor", col);
	}

	public virtual void Main()
	{
	}
}
