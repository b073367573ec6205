using System;
using UnityEngine;

[Serializable]
public class ButtonSphereMobile : MonoBehaviour
{
	public GameObject mySpark;
	public Texture2D[] texturesFireButton;
	private GUITexture fireButtonTex;
	
	private GUITexture myTex;
	private GUITexture sparkTex;
	
	private Touch touch1;
	
	//referencia para a camera do jogo
	private Camera mainCamera;
	
	private Vector3 direction;
	
	private bool shooting;
	
	private float verticalButton;
	private float horizontalButton;
	
	private MoveShip myMove;
	private PlayerWeaponSystem myWeapon;
	private GUIpausa myPause;
	private string myShip;
	private LoadLevel loadLevel;
	
	private float xCenter;
	private float yCenter;
	private float speedFactor;
	
	public virtual void Start ()
	{
		myTex = (GUITexture)this.GetComponent(typeof(GUITexture));
		sparkTex = (GUITexture)mySpark.GetComponent(typeof(GUITexture));
		sparkTex.enabled = false;
		
		// Relies on the scene path "Cenario/Main Camera".
		mainCamera = (Camera)GameObject.Find("Cenario/Main Camera").GetComponent(typeof(Camera));
		
		//Referencia para o botao de disparo contidos neste botao
		fireButtonTex = (GUITexture)this.transform.Find("ButtonAutoFire").GetComponent(typeof(GUITexture));
		fireButtonTex.texture = texturesFireButton[0];
		
		// The joystick centre in screen fractions; the spark rests here when no touch is active.
		xCenter = 0.26F;
		yCenter = 0.13F;
		speedFactor = 3;
		// The resting spark position is placed in x and z, while GetSparkPosition fills x and y.
		// GetMoveDirection reads x and y, so at rest y is 0 and gives no vertical movement.
		mySpark.transform.position = new Vector3(xCenter, 0, yCenter);
		myPause = (GUIpausa)GameObject.Find("FaseDados").GetComponent(typeof(GUIpausa));
		loadLevel = (LoadLevel)GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel));
		
		myShip = ((DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys))).GetPlayerShip();
		// Indexes 4–6 of texturesFireButton are the joystick face for each ship; 1–3 are the
		// active fire texture and 0 is the idle one.
		if(myShip == "battleray")
			myTex.texture = texturesFireButton[4];
		else if(myShip == "bluebird")
			myTex.texture = texturesFireButton[5];
		else
			myTex.texture = texturesFireButton[6];
	}
	
	public virtual void Update ()
	{
		//impossibilita acoes se o jogo estiver pausado
		if(Time.timeScale==0) return;
		
		// Every finger is read: one may steer while another taps a button.
		for(int i=0;i<Input.touches.Length;i++)
		{
			touch1=Input.touches[i];
			
			//if for Began or moved, update spark pos
			if(touch1.phase == TouchPhase.Began || touch1.phase == TouchPhase.Moved){
			
				Vector3 newSpark = GetSparkPosition(touch1.position);
				
				//if for inside the button, update the spark position
				if(myTex.HitTest(touch1.position)){
					mySpark.transform.position = newSpark;
				}
				
				//WEAPON BUTTON
				if(touch1.phase == TouchPhase.Began && newSpark.x > 0.7F && newSpark.y < 0.4F){
					// myWeapon and myMove must be set through SetMyWeapon and SetMyMove before the
					// first unpaused Update, or this throws.
					if(myWeapon.IsShooting())
					{
						fireButtonTex.texture = texturesFireButton[0];
						myWeapon.SetIsShooting(false);
					}else{
						if(myShip=="battleray")
							fireButtonTex.texture = texturesFireButton[1];
						else if(myShip=="bluebird")
							fireButtonTex.texture = texturesFireButton[2];
						else
							fireButtonTex.texture = texturesFireButton[3];
						myWeapon.SetIsShooting(true);
					}
				}
				
				//CHANGE WEAPON BUTTON
				if(touch1.phase == TouchPhase.Began && newSpark.x > 0.5F && newSpark.x < 0.7F && newSpark.y < 0.4F)
					myWeapon.ChangeWeapon();
				
				//PAUSE GAME
				if(touch1.phase == TouchPhase.Began && newSpark.y > 0.8F && Time.timeScale!=0 && !loadLevel.GetLockPause())
					myPause.PauseGame();
					
			//If the player stop touching the screen, stop the joystick
			}else{
				// With several fingers down, only one lifted on the joystick stops it.
				if(touch1.phase == TouchPhase.Ended && (Input.touchCount == 1 || myTex.HitTest(touch1.position))){
					mySpark.transform.position = new Vector3(xCenter,0,yCenter);
					sparkTex.enabled = false;
				}
			}
		}
		direction = GetMoveDirection(mySpark.transform.position);
		myMove.SetDirection(direction);
	}
	
	//Get position of the spakr in %
	public  virtual Vector3 GetSparkPosition (Vector3 touchPos)
	{
		// Divides by screen size to get fractions from 0 to 1. For example, touch x 480 on a
		// 1920-wide screen gives 0.25.
		float newX = touchPos.x * Mathf.Pow(Screen.width, -1);
		float newY =  touchPos.y * Mathf.Pow(Screen.height, -1);
		// z is fixed at 5.
		float newZ = 5;
		
		return new Vector3(newX, newY, newZ);
	}
	
	//Get the X and Z values for movement, -1 to 1
	public  virtual Vector3 GetMoveDirection (Vector3 touchPos)
	{
		float moveX=0;
		
		float moveZ=0;
		
		 //Center dead zone
		float xLimite = 0.03F;
		float yLimite = 0.015F;
		
		//Turn on the spark when you touch the screen
		if(!sparkTex.enabled)
			sparkTex.enabled = true;
		
		//FOR moveX
		//Horizontal move calc
		//Move left
		if(touchPos.x < xCenter - xLimite && touchPos.x > 0.1F){
			// Left side maps x from 0.1 up to 0.23 onto -1 up to about -0.61, with speedFactor 3.
			// There is a jump to 0 at the dead zone edge.
			moveX = (touchPos.x - 0.1F) * speedFactor - 1;
		}else{
			//Move right
			if(touchPos.x > xCenter + xLimite && touchPos.x < 0.475F){
				// Right side: x 0.3 gives (0.3-0.26)*6 = 0.24, and x 0.425 reaches 0.99. Values
				// above 1 are clamped further down.
				moveX = (touchPos.x - xCenter) * speedFactor *2;
			}else{
				//Full left
				if(touchPos.x <= 0.1F){
					moveX = -1;
				}else{
					//Full right
					if(touchPos.x >= 0.475F && touchPos.x < 0.5F){
						moveX = 1;
					}else
						moveX = 0;
				}
			}
		}
		
		//FOR moveZ
		//Vertical calc
		//Move down
		if(touchPos.y < yCenter - yLimite && touchPos.y > 0){
			// Below centre: y 0.05 gives 0.05*6-1 = -0.7, and y near 0.115 gives about -0.31.
			// There is no full-down clamp for y <= 0.
			moveZ = (touchPos.y) * speedFactor*2 - 1;
		}else{
			//Move up
			if(touchPos.y > yCenter + yLimite && touchPos.y < 0.3F){
				// Above centre: y 0.2 gives (0.2-0.13)*6 = 0.42, and y 0.29 gives 0.96.
				moveZ = (touchPos.y - yCenter) * speedFactor *2;
			}else{
				//Full up
				if(touchPos.y >= 0.3F && touchPos.y < 0.5F){
					moveZ = 1;
				}else
					moveZ = 0;
			}
		}
		
		//Turn off the spark when you stop the move
		if(moveX == 0 && moveZ == 0)
			sparkTex.enabled = false;
		
		//limits the move area to avoid shooting or changing weapons
		if(touchPos.y > 0.4F){
			moveX = 0;
			moveZ = 0;
			sparkTex.enabled = false;
		}
		if(touchPos.x > 0.5F){
			moveX = 0;
			moveZ = 0;
			sparkTex.enabled = false;
		}
		
		//Make sure its the limit
		if(moveZ > 1)
			moveZ = 1;
		if(moveX > 1)
			moveX = 1;
		
		return new Vector3(moveX, 0, moveZ);
	}
	
	
	//Set my move script
	public  virtual void SetMyMove (MoveShip mmv)
	{
		myMove = mmv;
	}
	
	//Set my weapon script
	public  virtual void SetMyWeapon (PlayerWeaponSystem mw)
	{
		myWeapon = mw;
	}
	
	public  virtual float getHorizontal ()
	{
		return direction.x;
	}
}
