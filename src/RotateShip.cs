using UnityEngine;

[System.Serializable]
public class RotateShip : MonoBehaviour {
	//Variables to hold the rotation values
	public float maxRotation = 30.0f;
	public float minRotation = -30.0f;
	public float turnSpeed = 3;
	//Variable to Assing and Clamp between the max and min values
	private float myRotationZ;
	
	//Connected Classes on scripts
	MoveShip myMove;
	ButtonSphereMobile myControl;
	DadosSys mySys;	
	
	public void Start () {
	    myMove = gameObject.GetComponent(typeof(MoveShip)) as MoveShip;
		myRotationZ = 0;
		
		// Requires an object named "Sistema" with DadosSys; myControl is only set on the mobile
		// version, and Update only reads it then.
		mySys = GameObject.Find("Sistema").GetComponent(typeof(DadosSys)) as DadosSys;
		if(mySys.IsMobileVersion())
	    myControl = GameObject.Find("ControlMobile").GetComponent(typeof(ButtonSphereMobile)) as ButtonSphereMobile;
	}

	public void OnDeploy ()
	{
		myRotationZ = 0;
	}

	public void Update () {
		if(mySys.IsMobileVersion() && myMove.GetCanMove())
		{
			//Rotate WithStandart Clamp
			// Past a limit, only input that turns back toward it is taken.
			if (myControl.getHorizontal()!=0 && !(myRotationZ > maxRotation && myControl.getHorizontal() < 0) && !(myRotationZ < minRotation && myControl.getHorizontal() > 0))
			{	
				// Input is negated so pushing right (positive) tilts the ship to a negative Z
				// angle; at turnSpeed 3 and full input that is 30 degrees per second.
				myRotationZ += myControl.getHorizontal() * turnSpeed * 10 * Time.deltaTime *-1 ;
			}
			//Standart Return Rotation to Zero
			else if (myControl.getHorizontal()==0){
				// When input is released the angle steps back toward zero by turnSpeed*10 degrees
				// per second, never crossing zero.
				if (myRotationZ > 0)
	 				PositiveToZero(myRotationZ - turnSpeed*10*Time.deltaTime);
	 			else if (myRotationZ < 0)
	 				NegativeToZero(myRotationZ + turnSpeed*10*Time.deltaTime);
			}	
		}//If is not mobile
		else if (myMove.GetCanMove())
		{
			//Rotate WithStandart Clamp
			if (Input.GetAxis("Horizontal") != 0 && !(myRotationZ > maxRotation && Input.GetAxis("Horizontal") < 0) && !(myRotationZ < minRotation && Input.GetAxis("Horizontal") > 0))
			{	
				myRotationZ += Input.GetAxis("Horizontal") * turnSpeed * 10 * Time.deltaTime *-1 ;
			}
			//Standart Return Rotation to Zero
			else if (Input.GetAxis("Horizontal") == 0){
				if (myRotationZ > 0)
	 				PositiveToZero(myRotationZ - turnSpeed*10*Time.deltaTime);
	 			else if (myRotationZ < 0)
	 				NegativeToZero(myRotationZ + turnSpeed*10*Time.deltaTime);
			}	
		}//Change rotation of the Ship
		// Applied every frame even when the ship cannot move, so the last angle is held.
		gameObject.transform.eulerAngles = new Vector3(0, 0, myRotationZ);
		
	}//End of Update
		
	public void PositiveToZero (float f)
	{
		// Stops the return step from crossing zero, e.g. 0.5 minus a 0.9 step becomes 0 rather
		// than -0.4.
		if(!(f >= 0))
			f = 0;
		if (!(f >= minRotation))
			f = minRotation;
		if (!(f <= maxRotation))
			f = maxRotation;
		
		myRotationZ = f;
	}

	public void NegativeToZero (float f)
	{
		// Mirror of PositiveToZero: a negative angle returning to zero is capped at 0 from above.
		if(!(f <= 0))
			f = 0;
		if (!(f >= minRotation))
			f = minRotation;
		if (!(f <= maxRotation))
			f = maxRotation;
		
		myRotationZ = f;
	}
}
