/*
 * Keeps one persistent audio object: the first instance registers itself as the static instance
 * and later copies destroy their own GameObject. Effects play as one-shots on one source while the
 * background source is muted or unmuted.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager instance;

    public AudioSource SoundEffectSource;
    public AudioSource BackGroundSoundSOurce;



    // Use this for initialization
    void Start () {

        

                if (instance == null)
                {
                    instance = this;
                }
                else
                {
                    Destroy(this.gameObject);

                }
         

        // Keeps the surviving object alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }
    public void playSoundEffect(AudioClip AC)

    {
        SoundEffectSource.PlayOneShot(AC);
    }

    /// <summary>
    /// true unmutes the background source, false mutes it.
    /// </summary>
    public void BGSoundED(bool B)
    {
        if (B)
        {
            BackGroundSoundSOurce.mute = false;
        }
        else
        {
            BackGroundSoundSOurce.mute = true;
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
