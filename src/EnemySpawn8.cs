/*
 * Holds one scheduled spawn entry for stage 8.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemySpawn8 {
	/// <summary>
	/// Seconds to wait after the previous entry before this one fires.
	/// </summary>
	public float interval;
	public MyEnemies8 enemy;
	public Vector3 coord;
}
