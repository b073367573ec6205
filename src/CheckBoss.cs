/*
 * When a GameObject named FaseDados exists, starts its LoadLevel StageClear coroutine with
 * nextLevelName; otherwise Start does nothing.
 */
using UnityEngine;

[System.Serializable]
public class CheckBoss : MonoBehaviour {
	public string nextLevelName;
	
	public virtual void Start() {
		if (GameObject.Find("FaseDados")) {
			((LoadLevel) GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel))).StartCoroutine(((LoadLevel) GameObject.Find("FaseDados").GetComponent(typeof(LoadLevel))).StageClear(nextLevelName));
		}
	}
}
