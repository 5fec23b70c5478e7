/*
 * Patrols a NavMeshAgent along the child transforms of a path object and, at each waypoint, fires
 * a series of timed bursts toward the object tagged "PS" before moving on. Update watches the
 * distance to the current waypoint. On arrival it advances the index and schedules startShooting
 * after crouchTime. startShooting and startCrouch then call each other through Invoke, each burst
 * lasting firingTime with a bullet spawned every FireRate seconds, until the burst counter runs
 * out and startMovement sends the agent to the next point. Hits arrive through
 * ArrowObject.onhitpass and are passed to the struck part's HitLocation.
 */
using UnityEngine;
using UnityEngine.AI;

public class AIEnemy : MonoBehaviour
{
    public GameObject player;

    public GameObject bullet;

    public bool isMoving;

    public GameObject path;

    private int destinationPoint = 1;

    private Transform[] pathsList;

    private NavMeshAgent agent;

    private Animation EnemyAnim;

    private float distance;

    public GameObject shootingParticles;

    private GameObject targetToShoot;

    public float shootingAccuracy;

    /// <summary>
    /// Bursts left at the current waypoint; Start copies the inspector value into
    /// totalShootingCounter so startCrouch can restore it.
    /// </summary>
    public int shootingCounter;

    public float crouchTime;

    public float firingTime;

    public float FireRate;

    public float bulletDamage;

    private int totalShootingCounter;

    public GameObject muzzleFlashParticles;

    private bool isShooting;

    private bool islookingAtPlayer;

    private Vector3 randomPositionToShoot;

    /// <summary>
    /// Static, so one value is shared by every enemy, and each enemy's Start sets it back to true.
    /// </summary>
    public static bool isFiringSoundEnabled;

    public AudioClip firesnd;

    private AudioSource aSource;

    public float fireFxRandPitch = 0.86f;

    private void OnEnable()
    {
        ArrowObject.onhitpass += gettinghit;
    }

    private void OnDisable()
    {
        // Unsubscribing keeps disabled or destroyed enemies from being called by the static hit
        // event.
        ArrowObject.onhitpass -= gettinghit;
    }

    private void Start()
    {
        totalShootingCounter = shootingCounter;
        player = GameObject.FindGameObjectWithTag("Player");
        targetToShoot = GameObject.FindGameObjectWithTag("PS");
        EnemyAnim = GetComponent<Animation>();
        // GetComponentsInChildren also returns the path object's own transform at index 0, which
        // is why destinationPoint starts at 1.
        pathsList = path.transform.GetComponentsInChildren<Transform>();
        agent = GetComponent<NavMeshAgent>();
        agent.destination = pathsList[destinationPoint].position;
        isFiringSoundEnabled = true;
    }

    private void Update()
    {
        distance = distanceCalculator();
        // Within 1 unit counts as arrived. The index moves on at once, so the next frame measures
        // to the new point and this does not trigger again while the enemy waits.
        if (distance < 1f)
        {
            updateDestination();
        }

        if (isShooting)
        {
            randomShooting();
        }
    }

    private void playerStateHandler(PlayerStates PS)
    {
        switch (PS)
        {
            case PlayerStates.IsRunning:
                EnemyAnim.Play("run");
                break;
            case PlayerStates.IsCrounch:
                EnemyAnim.Play("crouchidle");
                break;
            case PlayerStates.IsShooting:
                EnemyAnim.Play("shoot");
                break;
        }
    }
    private void updateDestination()
    {
        // Wraps from the last child back to 1, skipping the path root. The agent keeps its old
        // destination here; startMovement applies the new index after the bursts.
        if (destinationPoint < pathsList.Length - 1)
        {
            destinationPoint++;
            Invoke("startShooting", crouchTime);
        }
        else
        {
            destinationPoint = 1;
            Invoke("startShooting", crouchTime);
        }
    }

    private void startCrouch()
    {
        muzzleFlashParticles.GetComponent<MeshRenderer>().enabled = false;
        // Stops the repeating fire begun in Shooting, so the next burst's InvokeRepeating does not
        // stack on top of it.
        CancelInvoke("blinkingMuzzleFlashEffect");
        // With shootingCounter 2 the enemy fires three bursts: 2 to 1, 1 to 0, then 0 resets to 2
        // and it moves on. Each waypoint gets shootingCounter + 1 bursts.
        if (shootingCounter <= 0)
        {
            shootingCounter = totalShootingCounter;
            startMovement();
        }
        else
        {
            shootingCounter--;
            startShooting();
        }
    }

    private void startShooting()
    {
        playerStateHandler(PlayerStates.IsShooting);
        Invoke("startCrouch", firingTime);
        Shooting();
    }

    private void blinkingMuzzleFlashEffect()
    {
        // Each shot flips the renderer, so the flash alternates between visible and hidden from
        // shot to shot.
        muzzleFlashParticles.GetComponent<MeshRenderer>().enabled = !muzzleFlashParticles.GetComponent<MeshRenderer>().enabled;
        GameObject firedBullet =
            Instantiate(bullet, shootingParticles.transform.position, shootingParticles.transform.rotation);
        firedBullet.GetComponent<BulletDamage>().bulletDamage = bulletDamage;
        if (isFiringSoundEnabled)
        {
            managingFireSound();
        }
    }

    private void Shooting()
    {
        transform.LookAt(player.transform.position);
        isShooting = true;
        // The first shot is immediate, then one every FireRate seconds until startCrouch cancels
        // it.
        InvokeRepeating("blinkingMuzzleFlashEffect", 0f, FireRate);
    }

    public void randomShooting()
    {
        // onUnitSphere is a point on the sphere's surface, so every shot aims exactly
        // shootingAccuracy units off the target. For example, 0.5 misses the centre by 0.5, and 0
        // aims dead on.
        randomPositionToShoot = targetToShoot.transform.position +
                                Random.onUnitSphere * shootingAccuracy;
        shootingParticles.transform.LookAt(randomPositionToShoot);
    }

    public void isLookingAtPlayer()
    {
        transform.LookAt(player.transform.position);
    }

    private void startMovement()
    {
        playerStateHandler(PlayerStates.IsRunning);
        agent.destination = pathsList[destinationPoint].position;
        isShooting = false;
    }

    private float distanceCalculator()
    {
        return Vector3.Distance(transform.position, pathsList[destinationPoint].position);
    }

    public void gettinghit(Collider hit)
    {
        // Reacts only to this enemy's own colliders tagged "Flesh", since every enemy hears every
        // hit. Any exception from the hit handling is swallowed.
        if (hit.gameObject.tag == "Flesh" && hit.transform.IsChildOf(transform))
        {
            try
            {
                hit.gameObject.GetComponent<HitLocation>().onBulletHit();
                // A collider without HitLocation throws before this check, so no headshot text or
                // sound plays for it.
                if (hit.gameObject.name == "NeckHead")
                {
                    GameController.instance.PopUpTextDisplay("HeadShot++");
                    GameController.instance.playHeadShotSound();
                }
            }
            catch
            {
            }

        }
    }

    private void managingFireSound()
    {
        aSource = GetComponent<AudioSource>();
        aSource.clip = firesnd;
        // Pitch is random between fireFxRandPitch and 1, with the default giving 0.86 to 1, so
        // repeated shots vary.
        aSource.pitch = Random.Range(fireFxRandPitch, 1f);
        if (aSource.volume > 0f)
        {
            aSource.PlayOneShot(aSource.clip);
        }
    }
}
