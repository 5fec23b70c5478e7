/*
 * Forwards a hit on a body part to the Health component on the assigned parent transform.
 */
using UnityEngine;

public class HitLocation : MonoBehaviour
{
    public Transform parent;

    private void Start()
    {
    }

    public void onBulletHit()
    {
        parent.gameObject.GetComponent<Health>().healthDamage();
    }

    private void Update()
    {
    }
}
