using UnityEngine;

[System.Serializable]
public class HitAndExplode : MonoBehaviour {

public Transform explosionPrefab;
public bool ignorePlayer = false;	//qd verdadeiro ignora colisoes com o player
public bool ignoreEnemy = false;	//qd verdadeiro ignora colisoes com inimigos

private bool once = false;

public void OnEnable(){
	once = false;
}

public void OnTriggerEnter ( Collider collisionInfo ) {
	// This guard prevents a second explosion when several triggers fire before Destroy takes
	// effect. OnEnable resets it, so pooled reuse can explode again.
	if (once)	return;	
	// Because && binds tighter than ||, the ignore flags only gate their own tag. Impact and wall
	// always trigger.
	if (!ignorePlayer && collisionInfo.gameObject.tag == "Player" || 
		!ignoreEnemy && collisionInfo.gameObject.tag == "enemy" || 
					    collisionInfo.gameObject.tag == "impact" || 
						collisionInfo.gameObject.tag == "wall"){
		
		//ignora colisao das bombas inimigas ou tiros inimigos disparando bombas umas com as outras
		//ignora colisao dos tiros do player disparando bombas umas com as outras
		if (gameObject.tag == "playerShot" && collisionInfo.gameObject.tag == "playerShot" ||
			gameObject.tag == "enemyShot" && collisionInfo.gameObject.tag == "enemyShot") return;
			
		activeBomb();
	}
}


public void activeBomb(){
	once = true;	
	Instantiate(explosionPrefab, transform.position, Quaternion.identity);	
	Destroy (gameObject);	
}

		
}
