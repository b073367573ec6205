/*
 * Drives a boss that flies in along z until it reaches 70, then keeps cycling through three attack
 * patterns: a laser sweep, two staggered rocket launchers, and a burst from three guns. Start
 * caches the health bar and EnemyData, builds a warning ring effect, assigns ammo and switches
 * every weapon off. Update then pushes the current hit points to the health bar, moves the boss
 * and starts Attack on every frame. The shared clock lets a pattern begin at most once every 8
 * seconds, and attackType carries the random choice from one pattern to the next.
 */
using UnityEngine;
using System.Collections;

public class AIBossMetalClaw : MonoBehaviour {

    // GameObjects -------------------------------------

    public GameObject launcherAmmo = null;

    public GameObject gunAmmo1 = null;

    public GameObject gunAmmo2 = null;

    public PlayerWeaponLaser[] lasers = null;

    public EnemyShoot[] launchers = null;

    /// <summary>
    /// guns needs at least three entries, since ConfigWeapons indexes 0 to 2 and guns[0] also
    /// places the laser ring; the rocket pattern needs two launchers.
    /// </summary>
    public EnemyShoot[] guns = null;

    private GameObject laserFX = null;


    // Controle ----------------------------------------

    private bool inPosition = false;

    private GUIenemyHealth enemyHealth = null;

    private EnemyData enemyData = null;

    private float clock = 0;

    private int attackType = 0; // 1 - laser, 2 - launchers, 3 - guns


    // Use this for initialization

    public void Start () {
	
        enemyHealth = (GUIenemyHealth)GameObject.Find("/FaseDados").GetComponent(typeof(GUIenemyHealth));

        enemyData = (EnemyData)GetComponent(typeof(EnemyData));

        inPosition = false;

        // The ring is created once here and parked inactive under the pool; the laser pattern only
        // reactivates and moves it.
        laserFX = (GameObject)Object.Instantiate(Resources.Load("_Explosions/powerRing"), guns[0].gameObject.transform.position, Quaternion.identity);
        laserFX.transform.parent = GameObject.Find("_Pool").transform;
        laserFX.SetActiveRecursively(false);

        clock = 0;

        // The first pattern is always the guns; every later one comes from Random.Range.
        attackType = 3;



        // ActiveHealthBar waits one frame before reading the maximum hit points.
        StartCoroutine(ActiveHealthBar());

        ConfigWeapons();

        LaserOff();

        GunOff();
	}
	
	
	// Update is called once per frame

	public void Update () {

        enemyHealth.SetCurHealth(enemyData.GetHitPoints());

        if (!inPosition)
        {
            // Moves toward z 70 at 6 units per second, so a boss starting at z 100 arrives after
            // about 5 seconds. Attack is still started while it travels.
            if (transform.position.z > 70)
            {
                Vector3 pos = transform.position;
                pos.z = pos.z - Time.deltaTime * 6;
                transform.position = pos;
            }
            else
            {
                // inPosition never goes back to false, so PulsePosition is enabled only once.
                inPosition = true;

                ((PulsePosition)GetComponent(typeof(PulsePosition))).enabled = true;
            }
        }

        clock += Time.deltaTime;
	
        // A new coroutine starts every frame. Once clock passes 8, the first one resets clock to 0
        // and later ones see the low value and finish at once. Each pattern picks the next one
        // less than 8 seconds after it starts, so clock passes 8 again only after that.
        StartCoroutine(Attack());
	}

    public void ConfigWeapons()
    {
        guns[0].ammo = gunAmmo1;
        guns[1].ammo = gunAmmo2;
        guns[2].ammo = gunAmmo2;

        foreach(EnemyShoot l in launchers)
        {
            l.ammo = launcherAmmo;
        }
    }

    public IEnumerator Attack()
    {
        switch (attackType)
        {
            // One second of warning ring, six seconds of laser, then the next pattern is chosen
            // and one second of pause.
            case 1: // Raios immpactantes

                if (clock > 8)
                {
                    clock = 0;

                    laserFX.SetActiveRecursively(true);
                    laserFX.transform.position = guns[0].gameObject.transform.position;
                    laserFX.transform.Find("Modelo").transform.localScale = new Vector3(8, 8, 1);

                    yield return new WaitForSeconds(1);

                    LaserOn();

                    yield return new WaitForSeconds(6);

                    LaserOff();

                    // Random.Range with int arguments excludes the upper bound, so attackType
                    // becomes 1, 2 or 3.
                    attackType = Random.Range(1, 4);

                    yield return new WaitForSeconds(1);
                }
                break;

            case 2: // Lançadores de foguetes

                if (clock > 8)
                {
                    clock = 0;

                    // Shot counters are reset first. Launcher 0 then fires from second 1 to 6 and
                    // launcher 1 from second 2 to 7, and with the final pause the pattern lasts 8
                    // seconds.
                    launchers[0].SetShots(0);
                    launchers[1].SetShots(0);

                    yield return new WaitForSeconds(1);

                    launchers[0].enabled = true;
                    
                    yield return new WaitForSeconds(1);

                    launchers[1].enabled = true;
                    
                    yield return new WaitForSeconds(4);

                    launchers[0].enabled = false;
                    
                    yield return new WaitForSeconds(1);

                    launchers[1].enabled = false;

                    attackType = Random.Range(1, 4);

                    yield return new WaitForSeconds(1);
                }
                break;

            case 3: // Metralhadores

                if (clock > 8)
                {
                    clock = 0;

                    GunOn();

                    // Guns run for 7 seconds and the next pattern is chosen with no pause, so it
                    // starts about one second later, when clock passes 8.
                    yield return new WaitForSeconds(7);

                    GunOff();

                    attackType = Random.Range(1, 4);
                }
                break;

            default:

                // Runs only if attackType is outside 1 to 3. It switches the weapons off and picks
                // a valid pattern for the next frame.
                LaserOff();

                GunOff();

                attackType = Random.Range(1, 4);

                yield break;
        }
    } // Fim attack

    public IEnumerator ActiveHealthBar()
    {
        yield return null;

        enemyHealth.SetMaxHealth(enemyData.GetResetHitPoints());
        enemyHealth.SetIsEnabled(true);
    }

    public void GunOn()
    {
        foreach (EnemyShoot g in guns)
        {
            g.enabled = true;
            g.SetShots(0);
        }
    }

    public void GunOff()
    {
        foreach (EnemyShoot g in guns)
        {
            g.enabled = false;
        }
    }

    public void LaserOff()
    {
        foreach (PlayerWeaponLaser l in lasers)
        {
            // Lasers are toggled through their actived flag; the components themselves stay
            // enabled.
            l.actived = false;
        }
    }

    public void LaserOn()
    {
        foreach (PlayerWeaponLaser l in lasers)
        {
            l.actived = true;
        }
    }
}
