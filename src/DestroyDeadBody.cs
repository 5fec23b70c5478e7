/*
 * Pushes a dead body away from the "FPS Player" object just after spawning, then deletes it after
 * secondsToDestroyMe. The impulse goes to the first child's Rigidbody and is four times the
 * offset, so a body 5 units away gets an impulse of 20.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DestroyDeadBody : MonoBehaviour
{
    public float secondsToDestroyMe;

    private void Start()
    {
        StartCoroutine(AddForce());
        StartCoroutine(destroyMe());
    }

    private IEnumerator AddForce()
    {
        yield return new WaitForSeconds(0.01f);
        transform.GetChild(0).GetComponent<Rigidbody>().AddForce((transform.position - GameObject.Find("FPS Player").transform.position) * 4f, ForceMode.Impulse);
    }

    private IEnumerator destroyMe()
    {
        yield return new WaitForSeconds(secondsToDestroyMe);
        Destroy(gameObject);
    }

    private void Update()
    {
    }
}
