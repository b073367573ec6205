/*
 * Holds an enemy's hit points, score value and effects, and runs its pooled life cycle. GotHit
 * subtracts damage; on the first kill since activation it awards points and spawns the drop and
 * the explosion, then TurnOff hides, parks and deactivates the object. TurnOn moves it back into
 * play and shows it again. Visibility and mute changes are spread over frames with yield return
 * null.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyData : MonoBehaviour {
	
	public int valor;
	public int defense;
	public int resetHitPoints;
	public int hitPoints;
	public AudioClip audioHit;
	public string explosion;
	public string drop;
	
	public QuestCounter questCounter;
	
	private bool canDrop;
	private Component[] myColor;
	private Component[] enemyRenderers;
	private Component[] enemyTrailRenderers;
	private DadosSys mySys;
	private bool canMove;
	private bool checkArea;
	private EnemyMove enemyMove;
	
	private AudioSource audioSource;
	
	public virtual void Start () {
		// Muting here also creates the AudioSource that GotHit reads later.
		SetMute(true);
		canDrop = true;
		canMove = false;
		mySys = GameObject.Find("Sistema").GetComponent("DadosSys") as DadosSys;
		myColor = GetComponentsInChildren(typeof(EnemyColor));
		enemyRenderers = gameObject.GetComponentsInChildren(typeof(Renderer));
		enemyTrailRenderers = gameObject.GetComponentsInChildren(typeof(TrailRenderer));
	  	if (gameObject.tag == string.Empty) gameObject.tag = "enemy";
		foreach (EnemyColor v in myColor) v.ResetColor();
		enemyMove = GetComponent(typeof(EnemyMove)) as EnemyMove;
		if (enemyMove) checkArea = enemyMove.GetCheckArea();
		else checkArea = false;
	}
	
	public virtual int GotHit (int power) {
		// With area checking on, hits outside z 16..90 do no damage and return 0 instead of
		// defense.
		if (checkArea && (transform.position.z > 90 || transform.position.z < 16)) return 0;
		hitPoints -= power;
		// Example: hitPoints 3 and power 2 leave 1 and trigger a flash; a second power 2 hit gives
		// -1 and starts TurnOff.
		if (hitPoints <= 0) {
			// canDrop makes later hits on a dying enemy skip the reward; TurnOn sets it back to
			// true.
			if (canDrop) {
				canDrop = false;
				mySys.AddPontos(valor);
				if (questCounter) questCounter.StartCoroutine(questCounter.AddQuestPoint());
				StartCoroutine(CreateDrop(drop, gameObject.transform.position, Quaternion.identity));
				StartCoroutine(Explosion ());
			}
			StartCoroutine(TurnOff());
		} else {
			foreach (EnemyColor v in myColor) if (v.gameObject.active) v.StartCoroutine(v.HitFlash());
			if (audioHit) {
				// SetMute(false) also stops any sound that is already playing.
				if (audioSource.mute) SetMute(false);
				PlayMe(audioHit, 0.7f);
			}
		}
		return defense;
	}
	
	public virtual void PlayMe (AudioClip som, float vol) {
		// No sound plays while the game's effects setting is off.
		if (!mySys.IsFxOn()) return;
		audio.clip = som;
		audio.volume = vol;
		audio.Play();
	}
	
	public virtual IEnumerator CreateDrop (string dropName, Vector3 pos, Quaternion rot) {
		yield return null;
		GameObject myDrop = null;
  		if (!string.IsNullOrEmpty(dropName)) {
			// The item is placed at a fixed height of 4.5, at the enemy's x and z.
			myDrop = Instantiate(Resources.Load("_Itens/" + drop), new Vector3(pos.x, 4.5f, pos.z), rot) as GameObject;
			myDrop.name = drop;
		}
	}
	
	public virtual IEnumerator Explosion (){
		yield return null;
		if (!string.IsNullOrEmpty(explosion)) Instantiate(Resources.Load("_Explosions/" + explosion), gameObject.transform.position, gameObject.transform.rotation);
	}
	
	public virtual IEnumerator TurnOff (){
		canMove = false;
		SetMute(true);
		yield return null;
		foreach (EnemyColor v in myColor) v.ResetColor();
		(gameObject.GetComponent(typeof(EnemyData))as EnemyData).StartCoroutine((gameObject.GetComponent(typeof(EnemyData))as EnemyData).MakeInvisible());
		yield return null;
		// Parks the object at y 400 and restores full hit points so the pool can reuse it. drop is
		// cleared, so a reused enemy creates no item unless drop is set again.
		gameObject.transform.position = new Vector3(0, 400, 0);
		gameObject.transform.rotation = Quaternion.identity;
		hitPoints = resetHitPoints;
		drop = null;
		gameObject.SetActiveRecursively(false);
	}
	
	public virtual IEnumerator TurnOn (Vector3 pos, Quaternion rot) {
		yield return null;
		gameObject.transform.position = pos;
		gameObject.transform.rotation = rot;
		canMove = true;
		canDrop = true;
		(gameObject.GetComponent(typeof(EnemyData))as EnemyData).StartCoroutine((gameObject.GetComponent(typeof(EnemyData))as EnemyData).MakeVisible());
		// Sound stays muted for one second after the enemy reappears.
		yield return new WaitForSeconds(1);
		SetMute(false);
	}
	
	public virtual IEnumerator MakeInvisible (){
		canMove = false;
		yield return null;
		foreach (Renderer r in enemyRenderers) r.enabled = false;
		// Setting time to 0 empties each trail before it is disabled; MakeVisible restores it to
		// 0.5.
		foreach (TrailRenderer t in enemyTrailRenderers) {t.time = 0;	t.enabled = false;	}
	}
	
	public virtual IEnumerator MakeVisible (){
		yield return null;
		foreach (Renderer r in enemyRenderers) r.enabled = true;
		yield return null;
		foreach (TrailRenderer t in enemyTrailRenderers) {t.time = 0.5F;	t.enabled = true;	}
	}
	
	public virtual void SetMute (bool b) {
		if (!audioSource){
			gameObject.AddComponent(typeof(AudioSource));
			audioSource = GetComponent(typeof(AudioSource)) as AudioSource;
		}
		if (!b) audioSource.Stop();
		audioSource.mute = b;
	}
	
	public virtual void SetCanMove (bool b) {
		canMove = b;
	}
	
	public virtual bool GetCanMove () {
		return canMove;
	}
	
	public virtual int GetHitPoints () {
		return hitPoints;
	}
	
	public virtual int GetResetHitPoints () {
		return resetHitPoints;
	}
}
