using UnityEngine;

public class slowMotionEffect : MonoBehaviour {
    public float timescaleValue;
    public float destroyTimeValue;

	// Use this for initialization
	void Start () {
        GameController.instance.DisableUI();
        //to make the player safe from voices
         AIEnemy.isFiringSoundEnabled = false;


        Time.timeScale = timescaleValue;
        // Invoke runs on scaled time. A timescale of 0.25 with a value of 2 ends after 8 real
        // seconds.
        Invoke("destroyGo", destroyTimeValue);
    }

    void destroyGo()
    {

        AIEnemy.isFiringSoundEnabled = true;
        GameController.instance.EnableUI();
        // Restores normal speed and clears the flags that started this effect.
        Time.timeScale = 1;
        GameController.showDeathScene = false;
        GameController.showArrowSlowMotion = false;

        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
