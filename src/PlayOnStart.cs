/*
 * When DadosSys reports effects on, adds an AudioSource and plays audioClip once at the given
 * volume; otherwise it does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayOnStart : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume;
	private DadosSys mySys;
	
	public virtual void Start ()
	{
		mySys = ((DadosSys) (GameObject.Find("Sistema").GetComponent("DadosSys")));
		if (mySys.IsFxOn())
		{
			gameObject.AddComponent(typeof(AudioSource));
			audio.clip = audioClip;
			audio.volume = volume;
			audio.Play();
		}
	}
	
	public virtual void Main ()
	{
	}
}
