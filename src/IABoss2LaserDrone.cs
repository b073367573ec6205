/*
 * Runs a five-second sequence for a laser drone, then deactivates it. For 1.5 seconds it eases
 * toward a start pose on its side. From 1.5 to 3 seconds it fires its child laser while sweeping
 * toward a final angle. From 3 to 4 seconds it stops firing and slides outward.
 */
using UnityEngine;

[System.Serializable]
public class IABoss2LaserDrone : MonoBehaviour
{
	public float moveSpeed;
	public float rotationSpeed;
	private Vector3 startPosition;
	private Vector3 startRotation;
	private Vector3 finalRotation;
	private PlayerWeaponLaser myLaser;
	private LineRenderer myLine;
	private float clock;
	
	public virtual void OnEnable ()
	{
		clock = 0;
		if (!myLaser)
			myLaser = (PlayerWeaponLaser)GetComponentInChildren(typeof(PlayerWeaponLaser));
		if (!myLine)
			myLine = (LineRenderer)GetComponentInChildren(typeof(LineRenderer));
		// Only the exact name LaserDrone(Right) gets the right-side pose; any other name gets the
		// mirrored left pose.
		if (name == "LaserDrone(Right)") {
			startPosition = new Vector3(25,5,50);
			startRotation = new Vector3(0,215,0);
			finalRotation = new Vector3(0,260,0);
		}
		else {
			startPosition = new Vector3(-25,5,50);
			startRotation = new Vector3(0,145,0);
			finalRotation = new Vector3(0,100,0);
		}
		// The laser starts off so the 1.5-second step can turn it on and set its line width.
		myLaser.actived = false;
	}
	public virtual void Update ()
	{
		clock += Time.deltaTime;
		// With moveSpeed*deltaTime as the blend factor, each frame covers that share of the
		// remaining gap, so the drone slows as it nears.
		if (clock < 1.5f) {
			transform.position = Vector3.Slerp(transform.position, startPosition, moveSpeed * Time.deltaTime);
			transform.rotation = Quaternion.Slerp(Quaternion.Euler(transform.rotation.eulerAngles), Quaternion.Euler(startRotation), rotationSpeed * Time.deltaTime);
		}
		if (clock > 1.5f && clock < 3) {
			if (!myLaser.actived) {
				myLaser.actived = true;
				myLine.SetWidth(5,5);
			}
			transform.rotation = Quaternion.Slerp(Quaternion.Euler(transform.rotation.eulerAngles), Quaternion.Euler(finalRotation), rotationSpeed * Time.deltaTime);
		}
		if (clock > 3 && clock < 4) {
			if (myLaser.actived)
				myLaser.actived = false;
			if (name == "LaserDrone(Right)")
				transform.localPosition = transform.localPosition + Vector3.right * moveSpeed * 20 * Time.deltaTime;
			else
				transform.localPosition = transform.localPosition + Vector3.left * moveSpeed * 20 * Time.deltaTime;
		}
		// From 4 to 5 seconds the drone holds still, then disables itself and its children.
		if (clock > 5) {
			clock = 0;
			gameObject.SetActiveRecursively(false);
		}
	}
}
