// Stand-in for the Unity player's own side of the engine: the host steps frames, presses the back key, puts a finger down and
// lifts it, and sees whether HTTP is in flight and the last URL opened in the browser.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        // Runs one frame: pending Start calls, Update, coroutines and invokes, LateUpdate, end-of-frame work and destroys, then 1/30 s passes.
        public static void Step()
        {
            Engine.Step();
        }

        // Makes Input.GetKeyDown(KeyCode.Escape) true during the next frame only (Android back key).
        public static void PressBack()
        {
            Input.s_BackPending = true;
        }

        // Number of WWW requests started and not yet done.
        public static int RequestsInFlight
        {
            get { return WWW.InFlightCount; }
        }

        // Time.realtimeSinceStartup when the last WWW request started (negative infinity before the first one).
        public static float LastRequestStartTime
        {
            get { return WWW.s_LastStartTime; }
        }

        // Scene root objects, in the order they became roots.
        public static IList<GameObject> Roots
        {
            get { return Engine.Roots; }
        }

        // The URL last given to Application.OpenURL (the browser), or null.
        public static string LastOpenedURL
        {
            get { return Application.s_LastOpenedURL; }
        }

        // Puts one finger down at a screen point (Input.touches, Input.mousePosition) until Lift.
        public static void TouchDown(Vector2 screenPosition)
        {
            Input.s_Touch = new Touch { position = screenPosition };
            Input.s_Touching = true;
        }

        public static void Lift()
        {
            Input.s_Touching = false;
        }

        // Destroys every scene object and resets time, input, player prefs cache, loaded prefabs and request tracking.
        public static void Reset()
        {
            Engine.Reset();
        }
    }
}
