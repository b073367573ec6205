/*
 * Turns six child ButtonMoveShipMobile objects (Up, Down, Left, Right, Fire, Pause) into movement,
 * a fire toggle and a pause request on each Update. Pressing more than one of them at once clears
 * them all and resets the state. Callers read the result through the same getters that GUIcontrol
 * offers. On a non-mobile version it destroys its own game object.
 */
using UnityEngine;

[System.Serializable]

public class GUIcontrolMobile : MonoBehaviour{
	
	private  Vector3  direction  ;
	private  bool  shooting  ;
	
	private  float  verticalButton  ;
	private  float  horizontalButton  ;

	
	private ButtonMoveShipMobile upButton;
	private ButtonMoveShipMobile downButton;
	private ButtonMoveShipMobile leftButton;
	private ButtonMoveShipMobile rightButton;
	private ButtonMoveShipMobile fireButton;
	private ButtonMoveShipMobile pauseButton;
	private GUIpausa myPause;

	public virtual void Start(){
		DadosSys mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		if(!mySys.IsMobileVersion()){
			Destroy(this.gameObject);
		}
		this.myPause = (GUIpausa)GameObject.Find("FaseDados").GetComponent(typeof(GUIpausa));


		this.upButton     = (ButtonMoveShipMobile)this.transform.FindChild("Up").GetComponent(typeof(ButtonMoveShipMobile));
		this.downButton   = (ButtonMoveShipMobile)this.transform.FindChild("Down").GetComponent(typeof(ButtonMoveShipMobile));
		this.rightButton  = (ButtonMoveShipMobile)this.transform.FindChild("Right").GetComponent(typeof(ButtonMoveShipMobile));
		this.leftButton   = (ButtonMoveShipMobile)this.transform.FindChild("Left").GetComponent(typeof(ButtonMoveShipMobile));
		this.fireButton   = (ButtonMoveShipMobile)this.transform.FindChild("Fire").GetComponent(typeof(ButtonMoveShipMobile));
		this.pauseButton  = (ButtonMoveShipMobile)this.transform.FindChild("Pause").GetComponent(typeof(ButtonMoveShipMobile));
	
	}
	
	public virtual void  Update(){
		int count=0;


		// While timeScale is 0, no button is read, so the values from the last frame stay in
		// place.
		if(Time.timeScale==0) return;
		

		
		if(upButton.isActived()){
			count++;
		}if(downButton.isActived()){
			count++;
		}if(leftButton.isActived()){
			count++;
		}if(rightButton.isActived()){
			count++;
		}if(fireButton.isActived()){
			count++;
		}if(pauseButton.isActived()){
			count++;
		}

		// With two or more buttons active, every button is cleared and the axes and shooting go to
		// zero. direction is not rebuilt in this branch, so getDirection still returns the vector
		// from the last frame.
		if(count>1){
			
			upButton.setActived(false );
			downButton.setActived(false );
			leftButton.setActived(false);
			rightButton.setActived(false);
			fireButton.setActived(false);
			pauseButton.setActived(false );

			verticalButton=0;
			horizontalButton=0;
			shooting= false;
		}else{

			if(upButton.isActived()){
				goUp();
			}else if(downButton.isActived()){
				goDown();
			}else{
				verticalButton=0;
			}
			
			if(rightButton.isActived()){
				goRight();
			}else if (leftButton.isActived()){
				goLeft();
			}else{
				horizontalButton=0;
			}

			
			// Fire works as a toggle. Each activation flips shooting, tells the button its charge
			// state, then clears the activation, so the next flip needs a new activation.
			if(fireButton.isActived()){
				if(shooting == true){
					shooting = false;
					fireButton.setCharge(true);
				}else{
					shooting = true;
					fireButton.setCharge(false);
				}
				fireButton.setActived(false );
			}
			if(pauseButton.isActived()){
				this.myPause.PauseGame();
			}

			
			// The layout matches GUIcontrol, with horizontal in x and vertical in z.
			direction =   new Vector3(horizontalButton,0,verticalButton);
		}

		
	}
	
	/// <summary>
	/// Each step moves the axis by 1, but only while it is below the limit. From -1, holding Up
	/// gives 0 on the first frame and 1 on the next, then stays at 1.
	/// </summary>
	public virtual void goUp(){			
		if(!(verticalButton>=1)) verticalButton+=1;	
	}
	public virtual void goDown(){		
		if(!(verticalButton<=-1))verticalButton-=1;	
	}
	public virtual void goRight(){
		if(!(horizontalButton>=1))horizontalButton+=1;
	}
	public virtual void goLeft(){
		if(!(horizontalButton<=-1)) horizontalButton-=1;		
	}

	public virtual Vector3 getDirection(){
		return direction;
	}
	
	public virtual float getVertical(){
		return verticalButton;
	}
	
	public virtual float getHorizontal(){
		return horizontalButton;
	}
	
	public virtual bool isShooting(){
		return shooting;
	}
	
	public void Main() {}
}
