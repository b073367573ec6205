/*
 * Serializable schedule entry holding the interval, enemy kind and coordinate of one spawn.
 */
using UnityEngine;

[System.Serializable]
public class EnemySpawn7 {
	public float interval;
	public MyEnemies7 enemy;
	public Vector3 coord;
	
	public EnemySpawn7() {
	}
}
