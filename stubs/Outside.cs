// Replacements for the outside assets that no registry serves: the SWS waypoint mover (a small
// working replacement), DG.Tweening's tween type, the StartApp ad SDK (a plain stand-in) and the
// first-person player asset's FPSPlayer.
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal bool playing;
        public bool IsPlaying() => playing;
    }
}

namespace SWS
{
    /// <summary>A path: its waypoints are its child transforms in order.</summary>
    public class PathManager : MonoBehaviour
    {
        public Transform[] GetPathPoints() => transform.children.ToArray();
    }

    /// <summary>Walks an object along a PathManager's waypoints at speed units a second.</summary>
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5f;
        public DG.Tweening.Tweener tween;
        Transform[] points;
        int next;

        public void StartMove()
        {
            points = pathContainer.GetPathPoints();
            transform.position = points[0].position;
            next = 1;
            tween = new DG.Tweening.Tweener();
            Resume();
        }

        /// <summary>Stops; above 0 seconds, goes on by itself after that long.</summary>
        public void Pause(float seconds = 0f)
        {
            if (tween != null) tween.playing = false;
            CancelInvoke("Resume");
            if (seconds > 0) Invoke("Resume", seconds);
        }

        public void Resume()
        {
            if (tween != null) tween.playing = next < points.Length;
        }

        void Update()
        {
            if (tween == null || !tween.playing) return;
            Vector3 target = points[next].position, way = target - transform.position;
            float step = speed * Time.deltaTime;
            if (way.magnitude > step)
            {
                transform.position += way.normalized * step;
                return;
            }
            transform.position = target;
            tween.playing = ++next < points.Length;
        }
    }
}

namespace StartApp
{
    /// <summary>Stand-in for the ad SDK: it holds one loaded ad, and showing it prints an [ad] line
    /// and uses it up.</summary>
    public static class StartAppWrapper
    {
        internal static bool loaded;

        public static void loadAd() => loaded = true;

        /// <summary>Shows the loaded ad, if any, and says whether it did.</summary>
        public static bool showAd(string kind)
        {
            if (!loaded) return false;
            loaded = false;
            Engine.Print("[ad] " + kind);
            return true;
        }

        public static bool onBackPressed(string gameObjectName) => showAd("back ad");
    }
}

/// <summary>Stand-in for the first-person player asset: only its hit points.</summary>
public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;
    public float maximumHitPoints = 100f;
}
