/*
 * Plays one clip from som at the given volume on the attached AudioSource, and does nothing when
 * DadosSys reports effects off.
 */
using UnityEngine;

[System.Serializable]
public class ShipSounds : MonoBehaviour {

	public AudioClip[] som;
	DadosSys dadosSys;

	public void Start()
	{
		dadosSys = GameObject.Find("Sistema").GetComponent(typeof(DadosSys)) as DadosSys;
	}
	
	public void PlayMe(int i, float vol)
	{
		if(!dadosSys.IsFxOn())
			return;
		
		audio.clip = som[i];
		audio.volume = vol;
		audio.Play();
	}
}
