/*
 * Tracks the player's health, lowers it when a trigger collider tagged Bullet enters, and shows
 * the remaining fraction as the fill of a UI Image. Once health is no longer positive, a hit calls
 * GameController to show the lose panel instead of lowering health further. savingStars turns the
 * health left into a one-to-three star rating in PlayerPrefs, written only when no rating is
 * stored yet.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public static PlayerHealth instance;

    public float health;

    public GameObject healthImageGo;

    float InitialHealth;
    float remainingHealth;

    public static bool isDamageActive = true;

    public GameObject[] stars;

    // Use this for initialization
    void Start()
    {
        instance = this;

        // Captured once, so the fill is relative to the starting health, e.g. start 100 and health
        // 50 give a fill of 0.5.
        InitialHealth = health;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Damage is subtracted whole, so health can fall below zero; every hit after that calls the
    /// lose panel again.
    /// </summary>
    void damageHealth(float F)
    {
        if (health > 0)
        {
            // isDamageActive is static, so turning it off stops damage for any PlayerHealth, not
            // just this one.
            if (isDamageActive == true)
            {
                health -= F;
            }

        }
        else
        {
            //disable UI and show lose Panel
            GameController.instance.showLosePanelBefore();

        }

        remainingHealth = health / InitialHealth;
        healthImageGo.GetComponent<Image>().fillAmount = remainingHealth;
    }

    void OnTriggerEnter(Collider C)
    {
        if (C.gameObject.tag == "Bullet")
        {
            damageHealth(C.GetComponent<BulletDamage>().bulletDamage);

        }
    }

    public void savingStars()
    {

        // GetInt gives 0 for an unset key, so only the first save for a mode and level writes a
        // rating.
        if (PlayerPrefs.GetInt(PP.StarsPrefs + MainMenuController.selectedMode + (MainMenuController.selectedLevel - 1).ToString()) == 0)
        {
            // Thresholds use raw health, not the fraction: health 61 gives 3 stars, 60 or 50 give
            // 2, 40 gives 1.
            if (health > 60)
            {
                PlayerPrefs.SetInt(PP.StarsPrefs + MainMenuController.selectedMode + (MainMenuController.selectedLevel - 1).ToString(), 3);
            }
            else if (health > 40)
            {
                PlayerPrefs.SetInt(PP.StarsPrefs + MainMenuController.selectedMode + (MainMenuController.selectedLevel - 1).ToString(), 2);
            }
            else
            {
                PlayerPrefs.SetInt(PP.StarsPrefs + MainMenuController.selectedMode + (MainMenuController.selectedLevel - 1).ToString(), 1);
            }



        }

    }
}
