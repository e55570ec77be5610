// Stand-in for the FingerGestures plug-in's manager component: its swipe directions. The plug-in's manager reads touches and drives
// the gesture recognizers; here the host hands each gesture to the recognizers (GestureRecognizer.Recognize).
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection
    {
        Right = 1,
        Left = 2,
        Up = 4,
        Down = 8
    }
}
