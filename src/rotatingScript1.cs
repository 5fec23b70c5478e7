using UnityEngine;

public class rotatingScript1 : MonoBehaviour {

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        // Turns 1000 degrees per second around the local x axis, independent of frame rate.
        transform.Rotate(Vector3.right * Time.deltaTime * 1000);
    }
}
