/*
 * Applies a one-off explosion when the object starts. Rigidbodies in the radius are pushed, and
 * damage falls off with distance to enemies that are close enough and to colored wall boxes. While
 * killPlayer is set, the explosion's trigger can kill the player. CountDown clears killPlayer
 * after explosionTime. The object destroys itself once its particle system has no particles left.
 */
using UnityEngine;
using System.Collections;

    [System.Serializable]
public class ExplosionForce : MonoBehaviour {
        public double explosionRadius = 5;
        public double explosionPower = 10;
        public double explosionDamage = 100;
        public double explosionTime = 1;
        public bool killPlayer = false;
        public bool killEnemy = true;
        /// <summary>
        /// Compared in CheckColorBox: 1 damages blue boxes and 2 damages red ones; Start forces it
        /// to 3 for player-killing explosions.
        /// </summary>
        public int myColorType = 0;        
        private PlayerCollisions myPlayerCol;
        private DadosSys mySys;
        
    
        public void OnDrawGizmosSelected (){
                Gizmos.color = Color.white;
                Gizmos.DrawWireSphere (transform.position, (float)explosionRadius);
        }
    
        public void  Start (){
        
        	Vector3 explosionPos = transform.position;
                // Colliders are gathered only once, in Start, so objects entering the radius later
                // are not pushed or damaged.
                Collider[] colliders = Physics.OverlapSphere (explosionPos, (float)explosionRadius);
                
                if (killPlayer) myColorType = 3;	//ultimas bombas de caos sao vermelhas
                
                // The countdown starts before the damage pass, but it first yields, so killPlayer
                // keeps its inspector value for all of Start.
                StartCoroutine(CountDown());
                foreach (Collider hit in colliders) {
                    if (!hit)
                        continue;
                    
                    if (hit.rigidbody) {
                        hit.rigidbody.AddExplosionForce ((float)explosionPower, explosionPos, (float)explosionRadius, 3);
                        
                        Vector3 closest = hit.rigidbody.ClosestPointOnBounds (explosionPos);
                        float distance = Vector3.Distance (closest, explosionPos);
                        
                        // The center of the sphere casts. Things near the center will receive the full damage, and things at the edge will receive close to zero
                        float hurtFactor = 1.0f - Mathf.Clamp01 (distance / (float)explosionRadius);
                        hurtFactor = (float)(hurtFactor * explosionDamage);
                        
                        if (hit.gameObject.tag == "enemy") {                                        
                        	// Enemies at z 90 or beyond take no damage, and the cast to int
                        	// truncates, e.g. 59.8 becomes 59.
                        	if (hit.gameObject.transform.position.z < 90 && killEnemy ) hit.rigidbody.SendMessageUpwards ("GotHit", (int)hurtFactor, SendMessageOptions.DontRequireReceiver);
                        	
                        }else
                        if (hit.gameObject.tag == "wall") CheckColorBox(hit.gameObject , hurtFactor);                        
                    }
                }
        }

        public void  CheckColorBox ( GameObject go , float power ) {                                                
                EnemyData myEnem = null;
                
                string boxName = go.gameObject.name;                                
                
                // BoxGreen passes the name test, but neither color test below matches it.
                if (boxName == "BoxGreen" || boxName == "BoxBlue" || boxName == "BoxRed" )
                	if (!killPlayer){	//somente para explosoes nao provocadas 
                	myEnem = go.gameObject.GetComponent("EnemyData") as EnemyData;
					if ((boxName == "BoxBlue" && myColorType == 1) || (boxName == "BoxRed" && myColorType == 2)) myEnem.GotHit((int)power);        
				}
        }
        
        public IEnumerator CountDown (){
            yield return new WaitForSeconds((float)explosionTime);
            // Ends the window in which OnTriggerEnter can kill the player.
            killPlayer = false;
        }
        
        
        
        public void LateUpdate (){
                // Objects with no particle system are never destroyed here.
                if (particleSystem != null && particleSystem.particleCount== 0)
                {                                          
                        Destroy (gameObject);
                }	
        }
        
        public void  OnTriggerEnter ( Collider collisionInfo ) {	// explode gameover
                if (collisionInfo.gameObject.tag == "Player" && killPlayer) {	//somente para explosoes nas quais nao somos atingidos
                        
                        mySys = GameObject.Find("Sistema").GetComponent("DadosSys") as DadosSys;
    			myPlayerCol = collisionInfo.gameObject.GetComponent(typeof(PlayerCollisions)) as PlayerCollisions;                                          
		  	            // Death needs ship defense no greater than explosionDamage and a player
		  	            // that is not invincible.
		  	            if (mySys.GetShipDefense() <= this.explosionDamage && !myPlayerCol.GetInvencible()) myPlayerCol.death();
                }
        }

}
