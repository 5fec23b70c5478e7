/*
 * Bobs the object vertically around its start position by up to height units, with speed scaling
 * the sine's frequency.
 */
using UnityEngine;

public class CPC_DEMO_UpDown : MonoBehaviour
{
    private void Start()
    {
        startPos = transform.position;
    }

    private void Update()
    {
        transform.position = startPos + Vector3.up * height * Mathf.Sin(Time.time * speed);
    }

    private Vector3 startPos;

    public float height;

    public float speed;
}
