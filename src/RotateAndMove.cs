using UnityEngine;

public class RotateAndMove : MonoBehaviour
{

    public float rotateX;
    public float rotateY;
    public float rotateZ;
    public float moveX;
    public float moveY;
    public float moveZ;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Amounts apply once per frame in local space and are not scaled by deltaTime.
        gameObject.transform.Translate(moveX, moveY, moveZ);
        gameObject.transform.Rotate(rotateX, rotateY, rotateZ);
    }
}
