using UnityEngine;
using DG.Tweening;
using SWS;
public class CameraInputDemo : MonoBehaviour
{

    private splineMove myMove = null;
    public string infoText = "Welcome to this customized input example";


    void Start()
    {
        myMove = gameObject.GetComponent<splineMove>();
        //warp to first point and Pause
        myMove.StartMove();
        // StartMove followed by Pause(0) places the object on the first waypoint and holds it
        // there.
        myMove.Pause(0f);
    }

    // Checks for user input and resumes spline
    void Update()
    {
        // Input is read only while paused. The tween is null before the move starts.
        if (myMove.tween == null || myMove.tween.IsPlaying())
            return;

        //resume if UP is pressed
        if (Input.GetKeyDown(KeyCode.UpArrow))
            myMove.Resume();
    }

    // Adding UI label 
    void OnGUI()
    {
        //don't show during movement
        if (myMove.tween != null && myMove.tween.IsPlaying())
            return;

        // The box is 150×100 at the right edge. The label sits 20 px in and 10 px down inside it.
        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);
        Rect textArea = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90);
        GUI.Label(textArea, infoText);
    }

    public void ShowInformation(string text)
    {
        infoText = text;
    }
}
