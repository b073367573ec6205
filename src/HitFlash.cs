/*
 * On any collision, tints the material with the first color for half a second, then with the
 * second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HitFlash : MonoBehaviour {
	
	public Color[] colors;

	public HitFlash () {
		colors = new Color[2];
	}

	public virtual IEnumerator OnCollisionEnter () {
		renderer.material.color = colors[0];
		yield return new WaitForSeconds(0.5F);
		renderer.material.color = colors[1];
	}
}
