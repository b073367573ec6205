/*
 * Holds an energy value clamped between 0 and 100. A repeating timer, started in Start with
 * chargeRate as its interval, raises the value by 5 per tick while charging is enabled. A sound
 * plays when the value reaches the maximum.
 */
using UnityEngine;

[System.Serializable]
public class ChargeEnergy : MonoBehaviour {
	
	private float energy;
	private float maxEnergy;
	private bool canCharge;
	public float chargeRate;
	
	private ShipSounds mySounds;
	public void Start () {
	
		SetCanCharge(false);
		energy = 0;
		maxEnergy = 100;
		InvokeRepeating("Charging", 0, chargeRate);
		mySounds = (ShipSounds)GameObject.Find("FaseDados").GetComponent(typeof(ShipSounds));
	}
	
	public void Charging(){ 
		if(!(energy >= maxEnergy)){
			if(GetCanCharge()){
				SetEnergy(energy + 5);
				// SetEnergy clamps to the maximum, so the value lands exactly on 100 and this
				// equality test holds.
				if(energy == maxEnergy) mySounds.PlayMe(5, 0.5f);
			}
		}
	}
	
	public float GetEnergy(){ return energy; }
	
	public bool GetCanCharge() { return canCharge; }
	
	public float GetMaxEnergy() { return maxEnergy; }
	
	public void SetEnergy(float f){ 
		if(f > maxEnergy) f = maxEnergy;
		if(f < 0) f = 0;
		energy = f;
	}
	
	public void SetCanCharge(bool b){ canCharge = b; }	
	
}
