using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyColor : MonoBehaviour {
	public Color[] cor;
	
	/// <summary>
	/// Reset the colors of the enemy's materials to the list's initial positions.
	/// </summary>
	public virtual void ResetColor() {
		SetColor(0,0);
		if (renderer.materials.Length >= 2) {
			SetColor(1,1);
		}
		if (renderer.materials.Length >= 3) {
			SetColor(2,2);
		}
	}
	
	/// <summary>
	/// Set a color in a list's index to be applied in the enemy object.
	/// </summary>
	/// <param name="icor">
	/// A <see cref="System.Int32"/>, the material's index in the renderer
	/// </param>
	/// <param name="i">
	/// A <see cref="System.Int32"/>, in the list's index
	/// </param>
	public virtual void SetColor(int icor, int i) {
		// cor must hold at least five colors: 0 to 2 are the normal colors, and 3 and 4 are the
		// flash colors.
		renderer.materials[icor].color = cor[i];
	}
	
	/// <summary>
	/// Flashes two colors in the enemy, turning back to normal.
	/// </summary>
	public virtual IEnumerator HitFlash() {
		if (gameObject.active) {
			SetColor(0,3);
			// Only the first three materials are recolored, and only those the renderer has.
			if (renderer.materials.Length >= 2) {
				SetColor(1,3);
			}
			if (renderer.materials.Length >= 3) {
				SetColor(2,3);
			}
		}
		else {
			yield break;
		}
		yield return new WaitForSeconds(0.1f);
		if (gameObject.active) {
			SetColor(0,4);
			if (renderer.materials.Length >= 2) {
				SetColor(1,4);
			}
			if (renderer.materials.Length >= 3) {
				SetColor(2,4);
			}
		}
		else {
			yield break;
		}
		yield return new WaitForSeconds(0.1f);
		if (gameObject.active) {
			ResetColor();
		}
		else {
			yield break;
		}
	}
}
