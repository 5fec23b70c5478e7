/*
 * Casts a ray from the centre of the attached camera every physics step and tints the pointRed
 * image red on a collider tagged Flesh, white on any other collider. The last hit is kept in a
 * field so sendHitObjectBoolean can report it.
 */
using UnityEngine;
using UnityEngine.UI;
public class RedDot : MonoBehaviour
{
    public static RedDot instance;
    public GameObject pointRed;

    RaycastHit hit;
    Camera C;

    // Use this for initialization
    void Start()
    {
        instance = this;
        C = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        Ray ray = C.ViewportPointToRay(new Vector3(.5f, .5f, 0));
        // On a miss the tint keeps its previous colour.
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject.tag == "Flesh")
            {
                pointRed.GetComponent<Image>().color = Color.red;
            }
            else
            {
                pointRed.GetComponent<Image>().color = Color.white;
            }
        }
    }

    public bool sendHitObjectBoolean()
    {
        // The null check covers calls made before any ray has hit something.
        if (hit.collider != null && hit.collider.gameObject.tag == "Flesh")
        {
            return true;
        }
        return false;
    }
}
