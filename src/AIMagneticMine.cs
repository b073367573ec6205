/*
 * Runs a mine that turns on SmoothLookAt toward the Player-tagged object while that object sits at
 * height 5 or below. Otherwise it drops the target and snaps itself back to y = 5. The mesh
 * children are held at a fixed rotation every frame, and the mine deactivates once it passes below
 * z 0.
 */
using UnityEngine;

[RequireComponent(typeof(SmoothLookAt))]
public class AIMagneticMine : MonoBehaviour {
	public Transform meshModel;
	public Transform meshModel2;
	public float range;
	
	private SmoothLookAt myLook;
	private Transform target;
	private GameObject player;
	
	public void Start () {
		myLook = GetComponent<SmoothLookAt>();
		myLook.enabled = false;
	}
	
	public void Update () {
		if ( meshModel ) meshModel.transform.rotation = Quaternion.Euler( 270, 0, 0 );
		if ( meshModel2 ) meshModel2.transform.rotation = Quaternion.Euler( 270, 0, 0 );
		
		// In frames that start without a held target, the rotation is reset to Euler(0,180,0). A
		// player above y 5 is never taken as a target.
		if ( !target ) {
			player = GameObject.FindGameObjectWithTag("Player");
			if ( player )
				if ( player.transform.position.y <= 5 ) {
					target = player.transform;
				} else {
					target = null;
				}
				
			if ( target )
				if ( target.gameObject.active ) {
					myLook.enabled = true;
					myLook.SetTarget( target );
				}
				
			if ( !target || !target.gameObject.active )
				CleanData();
			
			transform.rotation = Quaternion.Euler(0,180,0);
		} else {
			if (
				target.gameObject.transform.position.y > 5 ||
				!target.gameObject.active
			){
				CleanData();
			}
			
			// check distance
			// The distance is measured from player, which is the object found when the target was
			// acquired.
			float distance = Vector3.Distance( player.transform.position, gameObject.transform.position );
			// Beyond range the facing is reset, even though the target is kept.
			if ( distance > range ) {
				transform.rotation = Quaternion.Euler(0,180,0);
			}
		}
		
		if ( transform.position.z < 0 ) {
			gameObject.SetActiveRecursively(false);	
		}
	}
	
	public void CleanData () {
		target = null;
		if ( myLook.enabled )
			myLook.enabled = false;
		Vector3 pos = transform.position;
		pos.y = 5;
		transform.position = pos;
	}
}
