/*
 * Moves myShip through the wayPoints in order, one linear move per waypoint lasting waypointTime
 * seconds, and can also turn it toward each waypoint's rotation. Start detaches the path object
 * and hides its marker meshes. Update advances to the next waypoint once the ship is within 0.1
 * units and draws the path as debug lines.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyPath : MonoBehaviour {
	
	public Transform myShip;
	public Transform[] wayPoints;
	public float waypointTime;
	public float rotationSpeed;
	
	private float distace;
	private int pointer;
	private float movePosition;
	
	public virtual void Start () {
		pointer = 0;
		movePosition = 0;	
		transform.parent = null;
		Component[] children = GetComponentsInChildren(typeof(MeshRenderer));
		foreach (MeshRenderer m in children) m.enabled = false;
		StartCoroutine(MoveObject(myShip, myShip.position, wayPoints[pointer].position, waypointTime));
	}
	
	public virtual void Update (){
		if (myShip != null){
			if (Vector3.Distance(myShip.gameObject.transform.position, wayPoints[pointer].position) < 0.1F) {
			// The highest index allowed is the child count minus one, so the ship stops at the
			// last child waypoint.
			if (pointer < transform.childCount - 1){
				pointer++;
				StartCoroutine(MoveObject(myShip.transform, myShip.gameObject.transform.position, wayPoints[pointer].position, waypointTime));
				}				
			}
			// Each frame turns rotationSpeed*deltaTime of the way to the waypoint's rotation.
			if (rotationSpeed > 0) myShip.rotation = Quaternion.Slerp(myShip.rotation, wayPoints[pointer].rotation, Time.deltaTime*rotationSpeed);
			Debug.DrawLine(myShip.gameObject.transform.position, wayPoints[pointer].position, Color.yellow);
            for (int i=0;i<transform.childCount -1;i++) Debug.DrawLine(wayPoints[i].position, wayPoints[i+1].position, Color.yellow);
			}
	}
	
	public virtual IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time){
        // Example: time 2 gives rate 0.5, so i reaches 1 after about two seconds; Lerp clamps any
        // i above 1, so the ship ends exactly at endPos.
        float i = 0.0F; float rate = 1.0f/time;
        while (i < 1.0F) {
            i += Time.deltaTime * rate;
			if (thisTransform != null)thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
	}
}
