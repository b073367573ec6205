/*
 * Controls a boss that descends to z 70 and then loops around a rectangle in x and z while firing
 * one of three random patterns: pooled laser strikes, waves of colored mines, or paired
 * projectiles. Update first advances moveType from the boss position. It then turns that state
 * into x and z speeds on the child EnemyMove, starts Attack and advances the shared clock. Each
 * pattern runs only once clock passes 8, resets it, and picks the next pattern when it ends. Start
 * picks the first pattern at random and shows the health bar a frame later.
 */
using UnityEngine;
using System.Collections;

public class AIBossMineLauncher : MonoBehaviour {

    private float clock = 0;

    private float myPosZ = 0;

    public PoolObjects poolLaser = null;

    public PoolEnemies poolMineRed = null;

    public PoolEnemies poolMineGreen = null;

    public PoolEnemies poolMineBlue = null;

    private EnemyMove myMove = null;

    private EnemyData enemyData = null;

    private GUIenemyHealth enemyHealth = null;

    public Transform[] shotPoints = null;

    public Transform[] mineLaunchers = null;

    public Transform laserLauncher = null;

    private int moveType = 0; // 0 - down, 1 - right, 2 - up, 3 - left, 4 - forward

    private int attackType = 0; // 1 - laserL, 2 - mine, 3 - multi



	// Use this for initialization

	public void Start () {

        myMove = (EnemyMove)GetComponentInChildren(typeof(EnemyMove));

        enemyData = (EnemyData)GetComponent(typeof(EnemyData));

        enemyHealth = (GUIenemyHealth)GameObject.Find("FaseDados").GetComponent(typeof(GUIenemyHealth));

        StartCoroutine(ActiveHealthBar());

        clock = 0;

        moveType = 0;

        SetAttackType();
	}
	
	// Update is called once per frame

	public void Update () {

        enemyHealth.SetCurHealth(enemyData.GetHitPoints());

        // Each test marks the end of a leg: descend below z 70, go right to x 12, descend to z 60,
        // go left to x -12. At most one step is taken per frame, and state 4 has no test here, so
        // it is handled below.
        if ((moveType == 0 && transform.position.z < 70) || 
            (moveType == 1 && transform.position.x >= 12) || 
            (moveType == 2 && transform.position.z <= 60) || 
            (moveType == 3 && transform.position.x <= -12))
        {
            moveType++;
        }
        else if (moveType == 4)
        {
            // State 4 climbs at z speed 3. Past 70 it snaps back to 70 and restarts at state 1, so
            // the loop runs right, down, left, up and state 0 is never revisited.
            if (transform.position.z > 70)
            {
                moveType = 1;
                Vector3 pos = transform.position;
                pos.z = 70;
                transform.position = pos;
            }
        }

        // Speeds per state: 0 gives z -6, 1 gives x 6, 2 gives z -3, 3 gives x -6 and 4 gives z 3;
        // the other axis is always 0.
        if (moveType == 0)
        {
            myMove.SetZspeed(-6);
        }
        else if(moveType == 2)
        {
            myMove.SetZspeed(-3);
        }
        else if (moveType == 1 || moveType == 3)
        {
            myMove.SetZspeed(0);
        }
        else
        {
            myMove.SetZspeed(3);
        }

        if (moveType == 0 || moveType == 2 || moveType == 4)
        {
            myMove.SetXspeed(0);
        }
        else if (moveType == 1)
        {
            myMove.SetXspeed(6);
        }
        else
        {
            myMove.SetXspeed(-6);
        }

        StartCoroutine(Attack());

        clock += Time.deltaTime;

	}

    public IEnumerator Attack()
    {
        switch (attackType)
        {
            case 1:

                if (clock > 8)
                {
                    clock = 0;
                    
                    int i = 0;
                    // Three lasers 2 seconds apart take 6 seconds. The next pattern is picked then
                    // and fires about 2 seconds later, when clock passes 8.
                    while (i < 3)
                    {
                        LaunchLaser();
                        yield return new WaitForSeconds(2);
                        i++;
                    }

                    SetAttackType();
                }
                break;

            case 2:

                if (clock > 8)
                {
                    clock = 0;

                    // minesColor is 1, 2 or 3. Red and green fire from all four mine launchers,
                    // and blue only from launchers 3 and 2. Three waves therefore give 12 red or
                    // green mines or 6 blue ones, and mineLaunchers needs at least four entries.
                    int minesColor = Random.Range(1, 4);

                    int i = 0;
                    while (i < 3)
                    {
                        if (minesColor == 1)
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                poolMineRed.MakeEnemy(mineLaunchers[j].position, mineLaunchers[j].rotation);
                            }
                        }
                        else if (minesColor == 2)
                        {
                            poolMineBlue.MakeEnemy(mineLaunchers[3].position, mineLaunchers[3].rotation);
                            poolMineBlue.MakeEnemy(mineLaunchers[2].position, mineLaunchers[2].rotation);
                        }
                        else
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                poolMineGreen.MakeEnemy(mineLaunchers[j].position, mineLaunchers[j].rotation);
                            }
                        }
                        yield return new WaitForSeconds(2);
                        i++;
                    }

                    SetAttackType();
                }
                break;

            case 3:

                if (clock > 8)
                {
                    clock = 0;

                    int i = 0;
                    // Six bursts 0.75 seconds apart, each of two projectiles, give 12 projectiles
                    // over 4.5 seconds.
                    while (i < 6)
                    {
                        MultiShot();

                        yield return new WaitForSeconds(0.75f);

                        i++;
                    }

                    SetAttackType();
                }
                break;

            default:

                SetAttackType();

                yield break;
        }
    }

    public void SetAttackType()
    {
        attackType = Random.Range(1, 4);
    }

    public void MultiShot()
    {
        // Each call loads the prefab through Resources and instantiates new copies at the first
        // two shot points instead of taking them from a pool.
        Object.Instantiate(Resources.Load("_Projectiles/EnemyMultiShotBlue"), shotPoints[0].position, shotPoints[0].rotation);
        Object.Instantiate(Resources.Load("_Projectiles/EnemyMultiShotBlue"), shotPoints[1].position, shotPoints[1].rotation);
    }

    public void LaunchLaser()
    {
        GameObject laser = null;

        // The pooled laser keeps the launcher's x and z but is placed at height 400. The int
        // Random.Range sets moveTime to 1 or 2, and ResetLaser is called on its child laser at
        // every spawn.
        laser = poolLaser.MakeGameObject(new Vector3(laserLauncher.position.x, 400, laserLauncher.position.z), laserLauncher.rotation);
        ((AIStage7Laser)laser.GetComponent(typeof(AIStage7Laser))).moveTime = Random.Range(1, 3);
        ((PlayerWeaponLaser)laser.GetComponentInChildren(typeof(PlayerWeaponLaser))).ResetLaser();
    }

    public IEnumerator ActiveHealthBar()
    {
        // Waits one frame, then copies the reset hit points into the health bar maximum and shows
        // the bar.
        yield return null;

        enemyHealth.SetMaxHealth(enemyData.GetResetHitPoints());
        enemyHealth.SetIsEnabled(true);
    }
}
