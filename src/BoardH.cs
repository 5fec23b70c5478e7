/*
 * Knocks loose any object named "C1" reported by the static hit event. The object is unparented,
 * turned into a falling physics body, stripped of its BoardH and Animator, and counted through
 * LevelController.updateEnemyNumber.
 */
using UnityEngine;

public class BoardH : MonoBehaviour
{
    private void OnEnable()
    {
        ArrowObject.onhitpass += gettinghit;
    }

    private void OnDisable()
    {
        ArrowObject.onhitpass -= gettinghit;
    }

    private void Start()
    {
    }

    public void gettinghit(Collider hit)
    {
        if (hit.gameObject.name == "C1")
        {
            // Every BoardH hears the same hit. Renaming first means later listeners, and later
            // hits, no longer match "C1", so the object is counted once.
            hit.gameObject.name = "C2";
            Debug.Log(hit.gameObject.name);
            try
            {
                hit.transform.parent = null;
                // Frees the body first, since a kinematic body takes no force, then pushes with
                // magnitude 100 opposite this object's forward and lets gravity take over.
                hit.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                hit.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * 100f * -1f, Vector3.forward);
                hit.gameObject.GetComponent<Rigidbody>().useGravity = true;
                Destroy(hit.gameObject.GetComponent<BoardH>());
                if (hit.gameObject.GetComponent<Animator>())
                {
                    Destroy(hit.gameObject.GetComponent<Animator>());
                }

                LevelController.instance.updateEnemyNumber();
            }
            catch
            {
            }
        }
    }

    private void Update()
    {
    }
}
