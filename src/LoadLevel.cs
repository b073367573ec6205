/*
 * Drives scene changes and the fades around them, using the DadosSys found on the "Sistema"
 * object. Start finds that DadosSys, turns the intro music off if music is disabled, spawns the
 * FadeIntro prefab and runs FadeIn. StageClear, ReTry and any outside caller all end in goNext,
 * which picks the scene to load. The pause lock is set here during fades and can be read through
 * GetLockPause.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LoadLevel : MonoBehaviour
{
	private FadeIntro fadeIntro;
	
	private DadosSys mySys;
	
	private bool lockPause = false;
	
	public virtual void Start ()
	{
		mySys = ((DadosSys) (GameObject.Find("Sistema").GetComponent(typeof(DadosSys))));
		if (!mySys.IsMusicOn())
		{
			IntroMusic(false);
		}
		// The fadeIntro reference must be set before FadeIn starts, because FadeIn and FadeOut
		// both use it.
		GameObject fadeObject = UnityEngine.Object.Instantiate(Resources.Load("FadeIntro"), this.gameObject.transform.position, Quaternion.identity) as GameObject;
		fadeObject.name = "FadeIntro";
		fadeIntro = ((FadeIntro) (fadeObject.GetComponent(typeof(FadeIntro))));
		StartCoroutine_Auto(FadeIn());
	}
	
	/// <summary>
	/// Takes about six seconds in all: a 2s wait, then the message, 2s more, then FadeOut, 2s more,
	/// then the scene s loads. Every language other than englishUSA gets the Portuguese message.
	/// </summary>
	public virtual IEnumerator StageClear(string s)
	{
		yield return new WaitForSeconds(2f);
		GameObject myText = UnityEngine.Object.Instantiate(Resources.Load("TextBox"), this.gameObject.transform.position, Quaternion.identity) as GameObject;
		if (mySys.GetLanguage() == EnumLanguage.englishUSA)
		{
			((GUIstageClear) (myText.GetComponent(typeof(GUIstageClear)))).SetMessage("MISSION COMPLETED!");
		}
		else
		{
			((GUIstageClear) (myText.GetComponent(typeof(GUIstageClear)))).SetMessage("MISSÃO COMPLETA!");
		}
		yield return new WaitForSeconds(2f);
		FadeOut();
		yield return new WaitForSeconds(2f);
		goNext(s);
	}
	
	/// <summary>
	/// Score goes to 0 and lives to 3, the weapon system is reset, and then the level that DadosSys
	/// reports as current is loaded again.
	/// </summary>
	public virtual void ReTry()
	{
		mySys.SetPontos(0);
		mySys.SetLives(3);                
		mySys.ResetWeaponSystem();
		goNext(mySys.GetLevel());
	}
	
	/// <summary>
	/// The pause stays locked after this; only a finished FadeIn unlocks it.
	/// </summary>
	public virtual void FadeOut()
	{
		fadeIntro.setBlackOn(true);
		SetLockPause(true);
	}
	
	public virtual IEnumerator FadeIn()
	{
		// The fade starts fully opaque and is then allowed to clear, with pause locked for the 2
		// seconds.
		fadeIntro.setAlpha(1.0F);
		fadeIntro.setBlackOn(false);
		SetLockPause(true);
		yield return new WaitForSeconds(2f);
		SetLockPause(false);
	}
	
	public virtual void goNext (string level)
	{
		if (level == "StartWindow")
		{
			mySys.ResetSystem();
		}
		// When DadosSys does not report the full version, Stage4 needs at least 500 network points
		// and Stage5 needs at least 1500, and Stage6 always redirects. With 800 points, Stage4
		// loads but Stage5 becomes Recordes.
		if (!mySys.IsFullVersion())
		{
			if ((level == "Stage4" && mySys.GetNetworkPoints() < 500) || (level == "Stage5" && !(mySys.GetNetworkPoints() >= 1500)))
			{
				level = "Recordes";
			}
			if (level == "Stage6")
			{
				level = "Recordes";
			}
		}
		if (level == "Recordes")
		{
			Screen.lockCursor = false;
		}
		// The time scale is reset so the next scene starts at normal speed.
		Time.timeScale = 1.0F;
		// Scenes Stage1 through Stage10 silence the intro music, and every other scene,
		// StartWindow and Recordes included, turns it on.
		if (level == "Stage1" || level == "Stage2" || level == "Stage3" || level == "Stage4" || level == "Stage5" || level == "Stage6" || level == "Stage7" || level == "Stage8" || level == "Stage9" || level == "Stage10")
		{
			IntroMusic(false);
		}
		else
		{
			IntroMusic(true);
		}
		Application.LoadLevel(level);
	}
	
	public virtual void SetLockPause (bool b)
	{
		lockPause = b;
	}
	
	public virtual bool GetLockPause ()
	{
		return lockPause;
	}
	
	public virtual void IntroMusic (bool b)
	{
		// Enables or disables the AudioSource under Sistema/IntroMusic, and starts playback only
		// when enabling a source that is not already playing.
		Transform introMusic = GameObject.Find("Sistema/IntroMusic").transform;
		AudioSource audio = ((AudioSource) (introMusic.GetComponent(typeof(AudioSource))));
		if (audio)
		{
			audio.enabled = b;
			if (b && !audio.isPlaying)
			{
				audio.Play();
			}
		}
	}

    public virtual void Main ()
	{
	}
}
