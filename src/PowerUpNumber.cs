/*
 * Shows a power level digit by choosing one of the materials, reading the red, blue or green level
 * from the DadosSys on "Sistema", depending on the parent's name.
 */
using UnityEngine;
[System.Serializable]
public class PowerUpNumber : UnityEngine.MonoBehaviour
{
	public UnityEngine.Material[] materials;

	private DadosSys mySys;

	public virtual void Start()
	{
		this.mySys = UnityEngine.GameObject.Find("Sistema").GetComponent(typeof(DadosSys)) as DadosSys;
	}

	public virtual void Update()
	{
		int level = 1;
		if (!this.mySys)
		{
			return;
		}
		string parentName = this.transform.parent.gameObject.name;
		if (parentName == "PowerRed")
		{
			level = this.mySys.GetRedLevel();
		}
		else if (parentName == "PowerBlue")
		{
			level = this.mySys.GetBlueLevel();
		}
		else
		{
			level = this.mySys.GetGreenLevel();
		}
		// Exactly 400 maps to index 3, below 200 to 0, 200–299 to 1 and anything else to 2; for
		// example, 250 picks materials[1], so four materials are needed.
		if (level == 400)
		{
			level = 4;
		}
		else if (level < 200)
		{
			level = 1;
		}
		else if (level < 300)
		{
			level = 2;
		}
		else
		{
			level = 3;
		}
		this.renderer.sharedMaterial = this.materials[level - 1];
	}

	public virtual void Main()
	{
	}
}
