using UnityEngine;

public class playVoiceover : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // The upper bound is exclusive, so the values run 0–19 and half of them play.
        int randomIndex = Random.Range(0, 20);

        if (randomIndex < 10)
        {
            playMe();
        }
        

	}
	
    void playMe()
    {
        GetComponent<AudioSource>().Play();
    }

	// Update is called once per frame
	void Update () {
		
	}
}
