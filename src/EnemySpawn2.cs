/*
 * Holds one timed spawn entry: delay, enemy kind and position.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemySpawn2
{
    public float interval;
    public MyEnemies2 enemy;
    public Vector3 coord;
    public EnemySpawn2()
    {
    }
}
