/*
 * Scrolls a child starfield texture in one direction and, every rate seconds, spawns the named
 * enemy from Resources. The enemy appears 30 units to one side at y = 5 and is sent back across at
 * an x speed of 7.
 */
using UnityEngine;

public class AIRamp : MonoBehaviour {
	public string myPrefab;
	public float rate;
	public bool toLeft;
	
	private float clock;
	private StarfieldTextureOffset starfieldTextureOffset;
	
	public void Start () {
		// Starting clock at rate makes the first spawn happen on the first Update.
		clock = rate;
		starfieldTextureOffset = GetComponentInChildren<StarfieldTextureOffset>();	
	}
	
	public void Update () {
		if ( toLeft )
			starfieldTextureOffset.scrollSpeed = 0.63f;
		else
			starfieldTextureOffset.scrollSpeed = -0.63f;
		
		clock += Time.deltaTime;
		
		// With no prefab name, the ramp still scrolls but never spawns.
		if ( string.IsNullOrEmpty(myPrefab) ) 
			return;

		if ( clock >= rate ) {
			GameObject enemy;
			clock = 0;
			
			if ( toLeft ) {
				enemy = Instantiate(	Resources.Load("_Enemies/"+myPrefab),
							new Vector3( transform.position.x + 30, 5, transform.position.z),
							Quaternion.identity) as GameObject;
				enemy.GetComponent<EnemyMove>().xspeed = -7;				
				enemy.gameObject.name = enemy.gameObject.name.Replace("(Clone)","");
			} else {
				enemy = Instantiate(	Resources.Load("_Enemies/"+myPrefab),
							new Vector3( transform.position.x - 30, 5, transform.position.z),
							Quaternion.identity) as GameObject;
				enemy.GetComponent<EnemyMove>().xspeed = 7;
				enemy.gameObject.name = enemy.gameObject.name.Replace("(Clone)","");
			}
		}
	}
}
