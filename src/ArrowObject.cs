using UnityEngine;

/// <summary>
/// The arrow. Tells every listener which collider it struck, then is spent.
/// </summary>
public class ArrowObject : MonoBehaviour
{
    public delegate void HitPass(Collider hit);

    public static event HitPass onhitpass;

    private void OnCollisionEnter(Collision C)
    {
        if (onhitpass != null)
        {
            onhitpass(C.collider);
        }
        Destroy(gameObject);
    }
}
