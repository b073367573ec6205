/*
 * Drives a needle enemy through a one-way sequence: it flies in along -Z at speed 30, then climbs
 * and pitches over while its Z speed is turned around to +30, and finally switches to its second
 * color set. Progress lives in moveStatus, which is reset on enable; EnemyMove carries the Z
 * speed, while the climb and pitch are applied straight to the Transform.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AIDarkNeedle : MonoBehaviour {

	EnemyMove myMove;
	Renderer myRenderer;
	int moveStatus;
	public Color[] color;

	public void Start(){
		myMove = (EnemyMove)GetComponent(typeof(EnemyMove));
		myRenderer = (Renderer)GetComponentInChildren(typeof(Renderer));
		moveStatus = 0;
		// color must hold at least six entries: 0 to 2 are applied here and 3 to 5 when the climb
		// ends.
		myRenderer.materials[0].color = color[0];
		myRenderer.materials[1].color = color[1];
		myRenderer.materials[2].color = color[2];
	}
	public void OnEnable(){
		moveStatus = 0;
	}
	public void Update(){

		switch (moveStatus) {
			case 0:
			if (transform.position.z > -10) myMove.SetZspeed(-30);
			else moveStatus++;
			break;

			case 1:
			if (this.gameObject.transform.position.y < 5)
			{
				Vector3 position = this.gameObject.transform.position;
				position.y += 60*Time.deltaTime;
				
				this.gameObject.transform.position = position;

				if (transform.rotation.eulerAngles.x < 180)
				{
					transform.Rotate(160*Time.deltaTime,0,0);
				}
				else if (transform.rotation.eulerAngles.x > 180)
				{
					Vector3 euler = new Vector3(180,0,0);
					Quaternion currentRotation = transform.rotation;
					currentRotation.eulerAngles = euler;
					transform.rotation = currentRotation;
				}
			} else {
				moveStatus ++;
				myRenderer.materials[0].color = color[3];
				myRenderer.materials[1].color = color[4];
				myRenderer.materials[2].color = color[5];
			}
			break;
		}

		if(moveStatus>0 && moveStatus<4)
		{
			changeZspeed();
		}
		// The last climbing frame can overshoot 5, so y is pulled back to exactly 5 every frame.
		if (this.gameObject.transform.position.y > 5)
		{
			Vector3 position = this.gameObject.transform.position;
			position.y = 5;
			
			this.gameObject.transform.position = position;
		}
	}

	public void changeZspeed()
	{
		// Adds 80 per second and only acts in state 1, so turning the speed from -30 to the cap of
		// 30 takes 0.75 s.
		if (myMove.GetZspeed() < 30 && moveStatus == 1) myMove.SetZspeed(myMove.GetZspeed() + 80*Time.deltaTime);
		if (myMove.GetZspeed() > 30 && moveStatus == 1) myMove.SetZspeed(30);
	}
}
