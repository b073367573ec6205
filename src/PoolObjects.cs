using UnityEngine;
using System.Collections;

[System.Serializable]
public class PoolObjects : MonoBehaviour {
	
	public string objectPrefabName;
	public int poolSize;
	public ArrayList objects;
	
	/// <summary>
	/// Prebuilds poolSize objects under this object and turns each one off at once. Unlike
	/// PoolEnemies it keeps its name: the factories find it as "_PoolStage7Laser".
	/// </summary>
	public virtual void Start () {
		objects = new ArrayList();
		for (int i = 0; i < poolSize; i ++) {
			GameObject myOChild = null;
			myOChild = Instantiate(Resources.Load("_Enemies/" + objectPrefabName), gameObject.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
			myOChild.gameObject.transform.parent = gameObject.transform;
			objects.Add(myOChild.gameObject);
			myOChild.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Reuses the first inactive object, switched on and placed at pos and rot. If none is free,
	/// the pool grows with a new instance.
	/// </summary>
	public virtual GameObject MakeGameObject (Vector3 pos, Quaternion rot) {
		bool found = false;
		GameObject oChild = null;
		foreach (GameObject g in objects) {
			if (g.gameObject.active == false){
				found = true;
				oChild = g;
				break;
			}
		}
		if (found){
			oChild.gameObject.SetActiveRecursively(true);
			oChild.gameObject.transform.position = pos;
			oChild.gameObject.transform.rotation = rot;
		}
		else {
			GameObject myOChild = null;
			myOChild = Instantiate(Resources.Load("_Enemies/" + objectPrefabName), pos, rot) as GameObject;
			myOChild.gameObject.transform.parent = gameObject.transform;
			objects.Add(myOChild.gameObject);
			oChild = myOChild;
			Debug.Log("Created:" + myOChild.gameObject.name);
		}
		return oChild.gameObject;
	}
}
