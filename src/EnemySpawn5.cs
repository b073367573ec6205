/*
 * Serializable schedule entry holding an interval, a MyEnemies5 kind and spawn coordinates.
 */
using UnityEngine;

[System.Serializable]
public class EnemySpawn5 {
    public float interval;
    public MyEnemies5 enemy;
    public Vector3 coord;
}
