using UnityEngine;

[System.Serializable]
public class FinalBossT2Death : MonoBehaviour
{
	private ParticleSystem smoke;
	private AIFinalBossT3 aiFinalBossT3;

	public virtual void Start ()
	{
		// Paths are looked up by name; the red smoke marks this stage.
		smoke = (ParticleSystem)GameObject.Find("Boss10MotherShip/SmokeRed").GetComponent(typeof(ParticleSystem));
		aiFinalBossT3 = (AIFinalBossT3)GameObject.Find("Boss10MotherShip").GetComponentInChildren(typeof(AIFinalBossT3));
		smoke.enableEmission = true;
		aiFinalBossT3.StartCoroutine(aiFinalBossT3.ActiveMe());
	}
}
