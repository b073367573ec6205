/*
 * Serializable data for one enemy entry: enemy type, interval and position, with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class EnemySpawn {
	
	public float interval;
	public MyEnemies enemy;
	public Vector3 coord;

}
