/*
 * Component whose Start and Update are empty; it adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class IAStage4Room : MonoBehaviour
{

	public virtual void Start ()
	{
	
	}

	public virtual void Update ()
	{
	
	}
}
