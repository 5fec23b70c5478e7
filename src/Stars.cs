using UnityEngine;

public class Stars : MonoBehaviour
{
    public GameObject[] stars;

    // Use this for initialization
    void Start()
    {

    }

    public void enableStars(int N)

    {
        // N must not exceed the array length. disableStars needs at least three entries.
        disableStars();
        for (int i = 0; i < N; i++)
        {
            stars[i].SetActive(true);
        }
    }

    public void disableStars()
    {
        for (int i = 0; i < 3; i++)
        {
            stars[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
