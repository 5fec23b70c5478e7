/*
 * Holds the damage a bullet carries; AIEnemy sets it on each bullet it spawns.
 */
using UnityEngine;

public class BulletDamage : MonoBehaviour
{
    public float bulletDamage;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
