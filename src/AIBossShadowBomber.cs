/*
 * Controls a boss that stops moving forward below z 70 and sways between x -15 and 15. It launches
 * one of three attacks chosen by a RandomNumber component: missile volleys, a pair of laser
 * drones, or guided missiles. Update feeds the current hit points to the health bar, adjusts the
 * speeds on the child EnemyMove, starts Attack and advances the shared clock. Each pattern fires
 * once clock passes its threshold, resets the clock and sets the next attackType.
 */
using UnityEngine;
using System.Collections;

public class AIBossShadowBomber : MonoBehaviour {

    private float clock = 0;

    private float myPosZ = 0;

    private EnemyMove myMove = null;

    private EnemyData enemyData = null;

    private GUIenemyHealth enemyHealth = null;

    private SmoothLookAt myLookAt = null;

    public GameObject enemyMissile = null;

    public GameObject enemyGuidedM = null;

    public GameObject laserDroneRight = null;

    public GameObject laserDroneLeft = null;

    public Transform[] midLaunchers = null;

    public Transform[] sideLaunchers = null;

    private RandomNumber random = null;

    private int attackType = 0; // 1 - missils, 2 - lasers, 3 - homingMisilis



    // Use this for initialization

	public void Start () {

        myMove = (EnemyMove)GetComponentInChildren(typeof(EnemyMove));

        enemyData = (EnemyData)GetComponent(typeof(EnemyData));

        enemyHealth = (GUIenemyHealth)GameObject.Find("/FaseDados").GetComponent(typeof(GUIenemyHealth));

        myLookAt = (SmoothLookAt)GetComponentInChildren(typeof(SmoothLookAt));

        random = (RandomNumber)GetComponent(typeof(RandomNumber));

        // The drones are unparented so they stop following the boss, and they stay hidden until
        // the laser pattern places them.
        laserDroneRight.transform.parent = null;
        laserDroneRight.SetActiveRecursively(false);

        laserDroneLeft.transform.parent = null;
        laserDroneLeft.SetActiveRecursively(false);

        StartCoroutine(ActiveHealthBar());

        clock = 0;

        // The first attack is always the guided missiles.
        attackType = 3;
    }
	
	// Update is called once per frame

	public void Update () {

        enemyHealth.SetCurHealth(enemyData.GetHitPoints());

        if(transform.position.z < 70 && myMove.GetZspeed() != 0)
        {
            myMove.SetZspeed(0);
        }

        // Reverses at the edges: left of -15 sets x speed 2, right of 15 sets -2, and between them
        // the current speed is kept.
        if (transform.position.x < -15 && myMove.GetXspeed() != 2)
        {
            myMove.SetXspeed(2);
        }
        else if (transform.position.x > 15 && myMove.GetXspeed() != -2)
        {
            myMove.SetXspeed(-2);
        }

        StartCoroutine(Attack());

        clock += Time.deltaTime;

	}

    public IEnumerator Attack()
    {
        switch (attackType)
        {
            case 1:

                if (clock > 5)
                {
                    clock = 0;

                    int i = 0;
                    // Four volleys one second apart, one missile per mid launcher each time: two
                    // launchers give 8 missiles. The next pattern is chosen when clock is about 4.
                    while (i < 4)
                    {
                        foreach (Transform t in midLaunchers)
                        {
                            Object.Instantiate(enemyMissile, t.position, t.rotation);
                        }

                        yield return new WaitForSeconds(1);

                        i++;
                    }

                    attackType = random.GetRandomNumber();
                }
                break;

            case 2:

                if (clock > 6)
                {
                    clock = 0;

                    // With no wait, the drones are placed at the boss and the next pattern is set
                    // in the same frame. Patterns 1 to 3 then fire 5 or 6 seconds later.
                    laserDroneRight.SetActiveRecursively(true);

                    laserDroneRight.transform.position = transform.position;

                    laserDroneLeft.SetActiveRecursively(true);

                    laserDroneLeft.transform.position = transform.position;

                    attackType = random.GetRandomNumber();
                }

                break;

            case 3:

                if (clock > 5)
                {
                    clock = 0;

                    foreach (Transform t in sideLaunchers)
                    {
                        Object.Instantiate(enemyGuidedM, t.position, t.rotation);
                    }

                    attackType = random.GetRandomNumber();
                }
                break;

            default:

                // Runs when GetRandomNumber gives anything other than 1 to 3. Another pick is made
                // and nothing fires this frame.
                attackType = random.GetRandomNumber();

                yield break;
        }
    }

    public IEnumerator ActiveHealthBar()
    {
        yield return null;

        enemyHealth.SetMaxHealth(enemyData.GetResetHitPoints());
        enemyHealth.SetIsEnabled(true);
    }
}
