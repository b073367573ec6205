/*
 * One timeline entry: the gap before spawning, the enemy kind, and the spawn position.
 */
using UnityEngine;

[System.Serializable]
public class EnemySpawn3
{
	public float interval;
	public MyEnemies3 enemy;
	public Vector3 coord;
}
