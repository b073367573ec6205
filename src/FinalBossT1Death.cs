/*
 * When started, switches on the green smoke of Boss10MotherShip. It then runs ActiveMe as a
 * coroutine hosted by the ship's AIFinalBossT2 component.
 */
using UnityEngine;

[System.Serializable]
public class FinalBossT1Death : MonoBehaviour
{
	public ParticleSystem smoke;
	AIFinalBossT2 aiFinalBossT2;

	public virtual void Start ()
	{
		smoke = (ParticleSystem)GameObject.Find("Boss10MotherShip/SmokeGreen").GetComponent(typeof(ParticleSystem));
		aiFinalBossT2 = (AIFinalBossT2)GameObject.Find("Boss10MotherShip").GetComponentInChildren(typeof(AIFinalBossT2));
		smoke.enableEmission = true;
		aiFinalBossT2.StartCoroutine(aiFinalBossT2.ActiveMe());
	}
}
