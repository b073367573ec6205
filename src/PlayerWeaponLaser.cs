using UnityEngine;

[System.Serializable]
public class PlayerWeaponLaser : MonoBehaviour {
	
	public bool actived;
	// Damage of the player's beam per hit, as the one fixed hit in the scripts (EnemyGuideMissileControl's
	// GotHit(10)); an enemy's beam kills the ship instead.
	public int power = 10;
	// Seconds between hits; only the player's weapon system sets it.
	public float coolDown = 0.25f;
	// Beam length and half thickness for the hit test.
	public float range = 100;
	public float radius = 1;
	
	private float attackTimer;
	private bool isPlayer;
	
	/// <summary>
	/// A beam anywhere under the ship tagged "Player" is the player's; any other is an enemy's.
	/// </summary>
	public virtual void Start () {
		Transform t = transform;
		while (t) {
			if (t.gameObject.tag == "Player") isPlayer = true;
			t = t.parent;
		}
	}
	
	public virtual void Update () {
		// Callers switch the beam through actived, so the line follows it every frame.
		renderer.enabled = actived;
		if (attackTimer > 0) attackTimer -= Time.deltaTime;
		if (actived && attackTimer <= 0) HitAhead();
	}
	
	/// <summary>
	/// Walks the beam along the object's forward (local z) and hurts the first target it meets.
	/// </summary>
	public virtual void HitAhead () {
		Vector3 fwd = transform.forward;
		for (float d = 0; d < range; d += radius) {
			foreach (Collider c in Physics.OverlapSphere(transform.position + fwd * d, radius)) {
				if (isPlayer && c.gameObject.tag == "enemy") {
					((EnemyData)c.gameObject.GetComponent(typeof(EnemyData))).GotHit(power);
					attackTimer = coolDown;
					return;
				}
				if (!isPlayer && c.gameObject.tag == "Player") {
					((PlayerCollisions)c.gameObject.GetComponent(typeof(PlayerCollisions))).death();
					attackTimer = coolDown;
					return;
				}
			}
		}
	}
	
	public virtual void SetActived (bool b) { actived = b; }
	
	public virtual void SetCoolDown (float f) { coolDown = f; }
	
	/// <summary>
	/// A pooled beam comes back off.
	/// </summary>
	public virtual void ResetLaser () {
		actived = false;
		attackTimer = 0;
		renderer.enabled = false;
	}
}
