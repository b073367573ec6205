/*
 * When started, switches on the mothership's blue smoke. Every frame it then sinks the ship 10
 * units per second and rolls it 5 degrees per second about world forward, turning around its own
 * position.
 */
using UnityEngine;

[System.Serializable]
public class FinalBossT3Death : MonoBehaviour
{
	private ParticleSystem smoke;
	private GameObject motherShip;

	public virtual void Start ()
	{
		motherShip = GameObject.Find("Boss10MotherShip");
		smoke = (ParticleSystem)GameObject.Find("Boss10MotherShip/SmokeBlue").GetComponent(typeof(ParticleSystem));
		smoke.enableEmission = true;
	}
	public virtual void Update ()
	{
		// Once the mothership is destroyed, the motion stops.
		if (motherShip) {
			motherShip.transform.position = new Vector3(motherShip.transform.position.x, motherShip.transform.position.y - Time.deltaTime*10, motherShip.transform.position.z);
			motherShip.transform.RotateAround(motherShip.transform.position, Vector3.forward, Time.deltaTime * 5);
		}
	}
}
