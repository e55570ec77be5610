// Stand-in for the FingerGestures plug-in's manager component, which reads touches and drives the gesture recognizers.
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
