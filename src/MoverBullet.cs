/*
 * Moves a bullet forward in its local space each physics step and destroys it after a fixed 10
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class MoverBullet : MonoBehaviour
{
    public int Lifetime;

    public float Speed = 80f;

    public float SpeedMax = 80f;

    public float SpeedMult = 1f;

    private void Start()
    {
        StartCoroutine(lifeTime());
    }

    private void FixedUpdate()
    {
        // The movement is not scaled by time, so at Unity's default 0.02 s step, 80 per step is
        // 4000 units per second.
        transform.Translate(Vector3.forward * Speed);
    }

    private IEnumerator lifeTime()
    {
        yield return new WaitForSeconds(10f);
        Destroy(gameObject);
    }
}
