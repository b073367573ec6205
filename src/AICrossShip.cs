using UnityEngine;
using System;

/// <summary>
/// Side-to-side mover. Waits until EnemyData allows movement, then picks a drift direction from
/// which half of the arena it is in and accelerates toward the opposite side.
/// </summary>
[System.Serializable]
public class AICrossShip : MonoBehaviour {

	public float deltaSpeed;
	public float resetHorizontalSpeed;

	float horizontalSpeed;
	EnemyMove 	myMove;
	int 		moveStatus;
	bool		goRight;
	EnemyData 	myData;

	public void Start () {
		myMove = (EnemyMove)GetComponent(typeof(EnemyMove));
		myData = (EnemyData)GetComponent(typeof(EnemyData));
	}

	/// <summary>
	/// Resetting on enable lets a pooled, reactivated ship start over from the waiting state.
	/// </summary>
	public void OnEnable () {
		moveStatus = 0;
		horizontalSpeed = resetHorizontalSpeed;
	}

	public void Update () {

		// Espere unidade estar na tela
		switch (moveStatus) {
				
			// Apague luzes, carregue armas, entre na arena pela frente.
			case 0:
				// Holds the ship still until it is allowed to move.
				myMove.SetXspeed(0);
				myMove.SetZspeed(0);
				if (myData.GetCanMove()) moveStatus++;
			break;

			// Mire para o player se move e move contrario do player fora da mira
			case 1:
				// Ships on the left (x <= 0) start moving left, then accelerate right in case 2.
				// Ships on the right do the mirror image.
				if (transform.position.x <= 0) {
					moveStatus=2;
					myMove.SetXspeed(-1*resetHorizontalSpeed);
				} else {
					moveStatus = 3;
					myMove.SetXspeed(resetHorizontalSpeed);
				}
				// Ships at or before z 40 move with negative Z speed; ships beyond it move with
				// positive Z speed.
				if (transform.position.z <= 40) myMove.SetZspeed(-1*deltaSpeed);
				else myMove.SetZspeed(deltaSpeed);
			break;

			// Se afasta se player fica dentro da mira.
			case 2:
				// Example: with deltaSpeed 10, X speed rises by 10 per second until it reaches
				// resetHorizontalSpeed.
				if (myMove.GetXspeed() < resetHorizontalSpeed) myMove.SetXspeed(myMove.GetXspeed() + deltaSpeed*Time.deltaTime);
			break;
			case 3:
				if (myMove.GetXspeed() > -1*resetHorizontalSpeed) myMove.SetXspeed(myMove.GetXspeed() - deltaSpeed*Time.deltaTime);
			break;
		}

		// Limite velocidade
		if (myMove.GetXspeed() < -1*resetHorizontalSpeed) myMove.SetXspeed(-1*resetHorizontalSpeed);
		// Keeps X speed within ±resetHorizontalSpeed, whichever case changed it.
		if (myMove.GetXspeed() > resetHorizontalSpeed) myMove.SetXspeed(resetHorizontalSpeed);
	}

}
