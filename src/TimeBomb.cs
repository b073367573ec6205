using UnityEngine;
[System.Serializable]
public class TimeBomb : MonoBehaviour {
	
	
	public float tempo;
	bool once;
	HitAndExplode myBomb;

	public void Start () {
		
		once = false;
		myBomb = (HitAndExplode)GetComponentInChildren(typeof( HitAndExplode));
	}

	public void Update () {
		// Counts down to zero and stays there; the bomb is triggered once.
		if(tempo>0)
		tempo-=Time.deltaTime;
		
		if(!once)
			if(tempo<=0){
				once = true;
				myBomb.activeBomb();
			}
		
	}
}
