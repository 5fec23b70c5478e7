/*
 * Loads a StartApp ad at start; on Escape release, quits only if StartAppWrapper.onBackPressed
 * returns false.
 */
using StartApp;
using UnityEngine;
public class StartAppBackPlugin : MonoBehaviour
{
    void Start()
    {
        StartAppWrapper.loadAd();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!StartAppWrapper.onBackPressed(gameObject.name))
            {
                exit();
            }
        }
    }

    void exit()
    {
        Application.Quit();
    }

   
}
