/*
 * Moves a chain segment toward its target plus offsets. When stopped, or without a distinct
 * target, it instead drifts back along -z at smoothTime units per second.
 */
using UnityEngine;

public class AIShockChainFollow : MonoBehaviour {
	public Transform target;
   	public float smoothTime = 0.3f;
    public float xOffset = 1f;
    public float zOffset = 1f;
    private Transform thisTransform;
	private Vector2 velocity;
	private bool moving;

    public void Start () {
		thisTransform = transform;
		moving = true;
    }
    
    public void LateUpdate () {
		// A missing target falls back to this object itself, and the matching names then send it
		// to the drift branch.
		if ( !target ) target = gameObject.transform;
		
		if ( target.gameObject.name != gameObject.name && IsMoving() ) {
 			// The lerp factor is deltaTime times smoothTime: at 60 fps with 0.3, it closes 0.5% of
 			// the gap each frame.
 			float x = Mathf.Lerp(thisTransform.position.x, target.position.x + xOffset, Time.deltaTime * smoothTime);
			Vector3 posX = thisTransform.position;
			posX.x = x;
			thisTransform.position = posX;
			
 			float z = Mathf.Lerp(thisTransform.position.z, target.position.z + zOffset, Time.deltaTime * smoothTime);
			Vector3 posZ = thisTransform.position;
			posZ.z = z;
			thisTransform.position = posZ;
		} else {
			Vector3 pos = thisTransform.position;
			pos.z = thisTransform.position.z - Time.deltaTime * smoothTime;
			thisTransform.position = pos;
		}
    }
    
    public void SetTarget( Transform t ) {
		target = t;
    }
    
    public bool IsMoving () {
		return moving;
    }
    
    public void SetMoving ( bool b ) {
		moving = b;
    }
}
