using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Same movement as AICrossShip, but with two weapons that stay off briefly after spawning.
/// </summary>
[System.Serializable]
public class AIDoubleMissile : MonoBehaviour {

	public float deltaSpeed;
	public float resetHorizontalSpeed;
	public EnemyShoot weaponL;
	public EnemyShoot weaponR;

	float horizontalSpeed;
	EnemyMove 	myMove;
	int 		moveStatus;
	bool		goRight;
	EnemyData 	myData;

	public void Start () {
		myMove = (EnemyMove)GetComponent(typeof(EnemyMove));
		myData = (EnemyData)GetComponent(typeof(EnemyData));
	}

	public void OnEnable () {
		moveStatus = 0;
		horizontalSpeed = resetHorizontalSpeed;

		// Runs on every enable, so a reused ship also gets the weapon delay.
		StartCoroutine(WeaponConfig());
	}

	public void Update () {

		// Espere unidade estar na tela
		switch (moveStatus) {
				
			// Apague luzes, carregue armas, entre na arena pela frente.
			case 0:
				myMove.SetXspeed(0);
				myMove.SetZspeed(0);
				if (myData.GetCanMove()) moveStatus++;
			break;

			// Mire para o player se move e move contrario do player fora da mira
			case 1:
				if (transform.position.x <= 0) {
					moveStatus=2;
					myMove.SetXspeed(-1*resetHorizontalSpeed);
				} else {
					moveStatus = 3;
					myMove.SetXspeed(resetHorizontalSpeed);
				}
				// Ships at or before z 40 get Z speed -deltaSpeed; ships beyond it get
				// +deltaSpeed.
				if (transform.position.z <= 40) myMove.SetZspeed(-1*deltaSpeed);
				else myMove.SetZspeed(deltaSpeed);
			break;

			// Se afasta se player fica dentro da mira.
			case 2:
				if (myMove.GetXspeed() < resetHorizontalSpeed){
					// Sideways acceleration happens only while z is below 80. Further out, X speed
					// stays as it is.
					if (transform.position.z < 80)
						myMove.SetXspeed(myMove.GetXspeed() + deltaSpeed*Time.deltaTime);
				}
			break;
			case 3:
				if (myMove.GetXspeed() > -1*resetHorizontalSpeed){
					if (transform.position.z < 80)
						myMove.SetXspeed(myMove.GetXspeed() - deltaSpeed*Time.deltaTime);

				}
			break;
		}

		// Limite velocidade
		if (myMove.GetXspeed() < -1*resetHorizontalSpeed) myMove.SetXspeed(-1*resetHorizontalSpeed);
		// Keeps X speed within ±resetHorizontalSpeed.
		if (myMove.GetXspeed() > resetHorizontalSpeed) myMove.SetXspeed(resetHorizontalSpeed);
	}

	/// <summary>
	/// Turns both weapons off for 0.9 s after activation, then back on.
	/// </summary>
	public IEnumerator WeaponConfig () {

		weaponL.enabled = false;
		weaponR.enabled = false;
		
		yield return new WaitForSeconds(0.9f);

		weaponL.enabled = true;
		weaponR.enabled = true;
	}

}
