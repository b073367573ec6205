using UnityEngine;


/* Simple script to animate the texture offset over time
 * Example: scrolling star texture for parallax depth effect
 */
[System.Serializable]
public class StarfieldTextureOffset : MonoBehaviour {
	public float scrollSpeed = 0.05f;
	
	public void  FixedUpdate () {
		// Offset follows total game time, so scrolling is the same whatever the physics step rate.
		var offset = Time.time * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2(-offset, 0);
	}
}
