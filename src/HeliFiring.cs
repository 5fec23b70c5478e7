/*
 * Makes a helicopter fire at the "PS"-tagged object while it is inside a trigger tagged "SA".
 * Entering starts a shot every 0.15 seconds, and Update re-aims the muzzle each frame at a random
 * point shootingAccuracy units from the target. Leaving stops both. Hits reported by
 * ArrowObject.onhitpass on its own "Flesh" or "Metal" colliders go to their HitLocation.
 */
using UnityEngine;
using UnityEngine.AI;

public class HeliFiring : MonoBehaviour
{
    public GameObject bullet;

    public GameObject shootingParticles;

    public float shootingAccuracy;

    private GameObject targetToShoot;

    private bool isShooting;

    private Vector3 randomPositionToShoot;

    public AudioClip firesnd;

    private AudioSource aSource;

    public float fireFxRandPitch = 0.86f;

    private void OnEnable()
    {
        ArrowObject.onhitpass += gettinghit;
    }

    private void OnDisable()
    {
        ArrowObject.onhitpass -= gettinghit;
    }

    private void Start()
    {
        targetToShoot = GameObject.FindGameObjectWithTag("PS");
    }

    private void Update()
    {
        if (isShooting)
        {
            randomShooting();
        }
    }

    public void randomShooting()
    {
        randomPositionToShoot = targetToShoot.transform.position +
            Random.onUnitSphere * shootingAccuracy;
        shootingParticles.transform.LookAt(randomPositionToShoot);
    }

    private void blinkingMuzzleFlashEffect()
    {
        Instantiate(bullet, shootingParticles.transform.position, shootingParticles.transform.rotation);
        // Unlike AIEnemy, this plays sound on every shot with no shared switch and sets no bullet
        // damage.
        managingFireSound();
    }

    private void Shooting()
    {
        isShooting = true;
        // Each SA entry starts another repeat. CancelInvoke on exit removes every pending call of
        // that name, so overlapping repeats all stop together.
        InvokeRepeating("blinkingMuzzleFlashEffect", 0f, 0.15f);
    }

    private void managingFireSound()
    {
        aSource = GetComponent<AudioSource>();
        aSource.clip = firesnd;
        // Pitch is random between fireFxRandPitch and 1, with the default giving 0.86 to 1.
        aSource.pitch = Random.Range(fireFxRandPitch, 1f);
        if (aSource.volume > 0f)
        {
            aSource.PlayOneShot(aSource.clip);
        }
    }

    private void OnTriggerEnter(Collider C)
    {
        if (C.gameObject.tag == "SA")
        {
            isShooting = true;
            Shooting();
        }
    }

    private void OnTriggerExit(Collider C)
    {
        if (C.gameObject.tag == "SA")
        {
            isShooting = false;
            CancelInvoke("blinkingMuzzleFlashEffect");
        }
    }

    public void gettinghit(Collider hit)
    {
        // Hits on this helicopter's own "Flesh" or "Metal" colliders go to their HitLocation. Errors
        // are swallowed.
        if ((hit.gameObject.tag == "Flesh" || hit.gameObject.tag == "Metal") && hit.transform.IsChildOf(transform))
        {
            try
            {
                hit.gameObject.GetComponent<HitLocation>().onBulletHit();
            }
            catch
            {
            }
        }
    }
}
