/*
 * Builds a chain from separate tail objects. Start detaches each tail from this object, tells its
 * AIShockChainDestroy its owner and index, and gives every tail after the first a tinted
 * LineRenderer. Update draws each link back to the previous tail and deactivates the whole chain
 * once no tail after the first is active.
 */
using UnityEngine;

public class AIShockChain : MonoBehaviour {
	public GameObject[] tails;
	public Material lineMaterial;
	public Color lineColor;
	
	public void Start () {
		int segment = 0;
		LineRenderer l = null;

		foreach ( GameObject t in tails ) {
			t.transform.parent = null;
			
			t.GetComponent<AIShockChainDestroy>().SetMyAI( gameObject.GetComponent<AIShockChain>() );
			t.GetComponent<AIShockChainDestroy>().SetMyIndex( segment );
			if ( segment > 0 ) {
				t.AddComponent<LineRenderer>();
				l = t.GetComponent<LineRenderer>();
				l.material = lineMaterial;
				l.material.SetColor("_TintColor", lineColor );
			}
			segment++;
		}
	}
	
	public void Update () {
		int segment = 0;
		LineRenderer l = null;
		bool isActive = false;

		foreach ( GameObject t in tails ) {
			if ( segment > 0 && t != null && t.active ) {
				isActive = true;
				l = t.GetComponent<LineRenderer>();

				// A line is hidden once its predecessor is destroyed or switched off.
				if ( tails[segment-1] != null && tails[segment-1].active ) {
					l.SetPosition( 0, t.transform.position );
					l.SetPosition( 1, tails[segment-1].transform.position );
				} else {
					l.enabled = false;
				}
			}
			segment++;
		}
		if ( !isActive )
			gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Stops every segment behind index: if tail 2 of five is disabled, tails 3 and 4 stop
	/// following.
	/// </summary>
	public void MoveChain ( int index ) {
		int segment = 0;

		foreach ( GameObject tail in tails ) {
			if ( segment > index && tail ) {
				tail.GetComponent<AIShockChainFollow>().SetMoving( false );
			}
			segment++;
		}
	}	
}
