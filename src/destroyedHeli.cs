/*
 * On its first collision, the wreck spawns the explosion prefab at its position and destroys
 * itself two seconds later. isExploded stops later contacts from exploding it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class destroyedHeli : MonoBehaviour
{
    public GameObject explosion;

    public bool isExploded;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnCollisionEnter(Collision C)
    {
        if (!isExploded)
        {
            isExploded = true;
            Instantiate(explosion, transform.position, Quaternion.identity);
            StartCoroutine(destroyMe());
        }
    }

    private IEnumerator destroyMe()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
