using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoveShip : MonoBehaviour {
	
	// Seconds from the stage start to the first deploy; LoadLevel's fade-in also lasts 2.
	public float deployDelay = 2;
	
	private Vector3 direction;
	private bool canMove;
	private Vector3 startPosition;
	
	private DadosSys mySys;
	private ChargeEnergy myCharge;
	private RotateShip myRotate;
	
	public virtual void Start () {
		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		myCharge = (ChargeEnergy)GameObject.Find("FaseDados").GetComponent(typeof(ChargeEnergy));
		myRotate = (RotateShip)GetComponent(typeof(RotateShip));
		startPosition = transform.position;
		canMove = false;
		// Nothing else hands the ship's scripts to the touch joystick.
		if (mySys.IsMobileVersion()) {
			ButtonSphereMobile myControl = (ButtonSphereMobile)GameObject.Find("ControlMobile").GetComponent(typeof(ButtonSphereMobile));
			myControl.SetMyMove(this);
			myControl.SetMyWeapon((PlayerWeaponSystem)GetComponentInChildren(typeof(PlayerWeaponSystem)));
		}
		StartCoroutine(Arrive());
	}
	
	public virtual void Update () {
		// On mobile the direction comes from SetDirection instead.
		if (!mySys.IsMobileVersion())
			direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		if (canMove)
			transform.position = transform.position + direction * mySys.GetShipSpeed() * Time.deltaTime;
	}
	
	public virtual IEnumerator Arrive () {
		yield return new WaitForSeconds(deployDelay);
		SetDeployed(true);
	}
	
	/// <summary>
	/// false puts the ship down (it stops); true deploys it at its start position, level, with
	/// charging allowed. PlayerCollisions uses both after a death.
	/// </summary>
	public virtual void SetDeployed (bool b) {
		canMove = b;
		if (!b) return;
		transform.position = startPosition;
		myRotate.OnDeploy();
		myCharge.SetCanCharge(true);
	}
	
	public virtual bool GetCanMove () { return canMove; }
	
	public virtual Vector3 GetDirection () { return direction; }
	
	public virtual void SetDirection (Vector3 d) { direction = d; }
}
