/*
 * Asteroid behavior each frame: the asteroid rises to a set height and holds there, and its
 * sideways speed decays toward zero. An asteroid named "RockRad" that has no parent is reparented
 * under the object "PoolRockRad" and handed back to that pool.
 */
using UnityEngine;

[System.Serializable]
public class IAAsteroid : MonoBehaviour {

/// <summary>
/// Above this height the snap to height no longer applies, so an asteroid beyond it keeps its y
/// position.
/// </summary>
public float outRange;			//inimigo que por hora foi de encontro com o z negativo por aqui ele eh reciclado para o pool

public float height;
public float speed;

private EnemyMove enemyMove;


public void Start () {	
	enemyMove= GetComponent(typeof(EnemyMove)) as EnemyMove;
}

public void Update () {	    
	if (transform.position.y < height){		
		Vector3 pos = transform.position;
		pos.y += speed * Time.deltaTime;
		transform.position = pos;
	}
	
	if (transform.position.y > height && transform.position.y < outRange){
		Vector3 pos = transform.position;
		pos.y = height;
		transform.position = pos;
	}
	
	
	// Horizontal speed moves toward zero at 5 units per second without crossing it, e.g. 2 reaches
	// 0 after 0.4 seconds.
	if ( enemyMove.GetXspeed() > 0) ReduceX();
	if ( enemyMove.GetXspeed() < 0) IncreaseX();
	
	
	if (transform.parent == null){
		PoolEnemies myPool = null;
		
	 	if (transform.gameObject.name == "RockRad") {
	 		myPool = GameObject.Find("PoolRockRad").GetComponent(typeof(PoolEnemies)) as PoolEnemies;
	 		transform.parent = myPool.gameObject.transform;
	 	}

	 // Objects with any other name leave myPool null and are not pooled.
	 if (myPool != null) myPool.AddToPool(gameObject);
	}
	
	
}


public void ReduceX(){
	float xSpeed = enemyMove.GetXspeed() - 5 * Time.deltaTime;
	if (xSpeed < 0) xSpeed = 0;
	enemyMove.SetXspeed(xSpeed);
}

public void IncreaseX(){	
	float xSpeed = enemyMove.GetXspeed() + 5 * Time.deltaTime;
	if (xSpeed > 0) xSpeed = 0;
	enemyMove.SetXspeed(xSpeed);  
}

}
