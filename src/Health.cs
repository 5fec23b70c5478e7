using UnityEngine;

/// <summary>
/// An enemy's hit points. At zero the enemy dies once and its dead body takes its place.
/// </summary>
public class Health : MonoBehaviour
{
    public float health = 100f;

    public float arrowDamage = 100f;

    public GameObject deadBody;

    private bool isDead;

    public void healthDamage()
    {
        if (isDead)
        {
            return;
        }
        health -= arrowDamage;
        if (health <= 0f)
        {
            isDead = true;
            LevelController.instance.updateEnemyNumber();
            LevelController.instance.createCME(transform.position);
            Instantiate(deadBody, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
