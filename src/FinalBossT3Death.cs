using UnityEngine;

[System.Serializable]
public class FinalBossT3Death : MonoBehaviour
{
	private ParticleSystem smoke;
	private GameObject go;

	public virtual void Start ()
	{
		go = GameObject.Find("Boss10MotherShip");
		smoke = (ParticleSystem)GameObject.Find("Boss10MotherShip/SmokeBlue").GetComponent(typeof(ParticleSystem));
		smoke.enableEmission = true;
	}
	public virtual void Update ()
	{
		// The mothership sinks 10 units per second and rolls 5 degrees per second around its own
		// position, while it exists.
		if (go) {
			go.transform.position = go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y - Time.deltaTime*10, go.transform.position.z);
			go.transform.RotateAround(go.transform.position, Vector3.forward, Time.deltaTime * 5);
		}
	}
}
