/*
 * Animates a LineRenderer jet flame in a loop. While go is set, Update starts FlameMove, which
 * clears go first so only one run is active. It sizes the flame from the parent MoveShip's
 * direction z, grows it in three steps spaced aniSpeed seconds apart, then sets go again. OnEnable
 * sets go so the loop restarts after reactivation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShipJetFX : MonoBehaviour
{
	float widthStart, widthEnd;
	Vector3 positionEnd;
	bool go;
	public float aniSpeed;

	private LineRenderer lineRenderer;
	MoveShip myMove;
	
	public void Start()
	{
		lineRenderer = gameObject.GetComponent("LineRenderer") as LineRenderer;
		myMove =  transform.parent.gameObject.transform.GetComponent(typeof(MoveShip)) as MoveShip;
		SetGo(true);
	}
	
	public void OnEnable()
	{
		SetGo(true);
	}

	public void Update()
	{
		if(go)
			StartCoroutine(FlameMove());
	}

	public IEnumerator FlameMove()
	{
		SetGo(false);
		
		FlameData(myMove.GetDirection().z);
		
		lineRenderer.SetWidth(widthStart, widthEnd);
		lineRenderer.SetPosition(1, positionEnd);
		
		yield return new WaitForSeconds(aniSpeed);
		
		lineRenderer.SetWidth(widthStart*1.1f, widthEnd*1.1f);
		lineRenderer.SetPosition(1, positionEnd*1.05f);
		
		yield return new WaitForSeconds(aniSpeed);
		
		lineRenderer.SetWidth(widthStart*1.2f, widthEnd*1.2f);
		lineRenderer.SetPosition(1, positionEnd*1.1f);
		
		yield return new WaitForSeconds(aniSpeed);
		
		SetGo(true);
	}

	public void FlameData(float jetPower)
	{
		// With jetPower 1 the end point is (0,0,-6.5), and a larger z pushes it further back.
		positionEnd = new Vector3(0, 0, -5) - new Vector3 (0,0,1.5f)*jetPower;
		widthStart = 3.5f;
		widthEnd = 2.15f;
	}
	
	
	public void SetGo(bool b)
	{
		go = b;
	}
}
