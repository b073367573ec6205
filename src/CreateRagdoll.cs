/*
 * Spawns the Resources asset named path plus the ragdoll's name here, unrotated.
 */
using UnityEngine;

[System.Serializable]
public class CreateRagdoll : MonoBehaviour
{
	public string path;
	public GameObject ragdoll;

	public virtual void InstantiateResource ()
	{
        Object.Instantiate(Resources.Load(path + ragdoll.name), transform.position, Quaternion.identity);
	}
}
