using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerCollisions : MonoBehaviour {
	
	// Prefab name under Resources/_Explosions, as EnemyData's explosion.
	public string explosion;
	// Seconds the ship stays down and invincible after a death.
	public float invencibleTime = 2;
	// Weapon level each charge crystal adds to the current colour: a tenth of the 100 a Power item
	// gives, 10% on GUIweaponWebHUD's "Energy" readout.
	public int chargeAmount = 10;
	
	private bool invencible;
	private string killer;
	private float startTime;
	
	private DadosSys mySys;
	private DadosLevel myLevel;
	private MoveShip myMove;
	private TesteDificuldadeDAO myTeste;
	
	public virtual void Start () {
		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		myLevel = (DadosLevel)GameObject.Find("FaseDados").GetComponent(typeof(DadosLevel));
		myTeste = (TesteDificuldadeDAO)GameObject.Find("FaseDados").GetComponent(typeof(TesteDificuldadeDAO));
		myMove = (MoveShip)GetComponent(typeof(MoveShip));
		invencible = false;
		killer = string.Empty;
		startTime = Time.time;
	}
	
	/// <summary>
	/// Pickups are collected, switches told "inside"; anything else is kept as the killer the next
	/// death reports (death() is called with no argument).
	/// </summary>
	public virtual void OnTriggerEnter (Collider other) {
		string s = other.gameObject.name;
		StageSwitch stageSwitch = (StageSwitch)other.gameObject.GetComponent(typeof(StageSwitch));
		// Drops are named after their prefab; QuestCounter's capsules keep "(Clone)".
		if (s.StartsWith("PowerGreen")) mySys.SetGreenLevel(mySys.GetGreenLevel() + 100);
		else if (s.StartsWith("PowerBlue")) mySys.SetBlueLevel(mySys.GetBlueLevel() + 100);
		else if (s.StartsWith("PowerRed")) mySys.SetRedLevel(mySys.GetRedLevel() + 100);
		else if (s.StartsWith("ChargeCrystal")) mySys.AddCharge(chargeAmount);
		else if (s.StartsWith("Capsule")) mySys.AddLives(1);
		else {
			if (stageSwitch) stageSwitch.ActiveSwitch("inside");
			else killer = s;
			return;
		}
		Destroy(other.gameObject);
	}
	
	public virtual void OnTriggerExit (Collider other) {
		StageSwitch stageSwitch = (StageSwitch)other.gameObject.GetComponent(typeof(StageSwitch));
		if (stageSwitch) stageSwitch.ActiveSwitch("outside");
	}
	
	/// <summary>
	/// Ignored while invincible. Takes a life and puts the ship down; GameOver loads its scene
	/// below zero lives, otherwise the ship deploys again after invencibleTime.
	/// </summary>
	public virtual void death () {
		if (invencible) return;
		invencible = true;
		mySys.AddLives(-1);
		if (!string.IsNullOrEmpty(explosion)) Instantiate(Resources.Load("_Explosions/" + explosion), transform.position, transform.rotation);
		myMove.SetDeployed(false);
		myLevel.StartCoroutine(myLevel.GameOver());
		if (myTeste) StartCoroutine(PostDeath(Time.time - startTime));
		if (mySys.GetLives() >= 0) StartCoroutine(Revive());
	}
	
	/// <summary>
	/// A shot's own OnTriggerEnter may kill before the ship's names it: the killer is read a frame later.
	/// </summary>
	public virtual IEnumerator PostDeath (float time) {
		yield return null;
		myTeste.StartCoroutine(myTeste.postPlayerDeath(killer, time, mySys.GetPlayerShip()));
	}
	
	public virtual IEnumerator Revive () {
		yield return new WaitForSeconds(invencibleTime);
		invencible = false;
		myMove.SetDeployed(true);
	}
	
	public virtual bool GetInvencible () { return invencible; }
}
