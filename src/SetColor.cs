/*
 * Colours this renderer's material with cor at start; setColor changes it later. renderer.material
 * gives this object its own copy, so others sharing the material are unaffected.
 */
using UnityEngine;
[System.Serializable]
public class SetColor : UnityEngine.MonoBehaviour
{
	public UnityEngine.Color cor;

	public virtual void Start()
	{
		this.renderer.material.color = cor;
	}

	public virtual void setColor(UnityEngine.Color c)
	{
		this.renderer.material.color = c;
	}

	public virtual void Main()
	{
	}
}
