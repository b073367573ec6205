/*
 * When a segment is disabled, it stops the segments behind it, and the head segment also
 * deactivates myPath.
 */
using UnityEngine;

public class AIShockChainDestroy : MonoBehaviour {
	public GameObject myPath;

	private AIShockChain myAI;
	private int myIndex;
	
	public void OnDisable () {
		myAI.MoveChain( myIndex );
		
		if ( myIndex == 0 )
			myPath.gameObject.SetActiveRecursively(false);
	}
	
	public void SetMyAI ( AIShockChain mai ) {
		myAI = mai;
	}
	
	public void SetMyIndex ( int i ) {
		if ( i < 0 ) i = 0;
		myIndex = i;
	}
}
