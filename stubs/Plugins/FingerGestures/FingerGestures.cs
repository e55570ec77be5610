// Stand-in for the FingerGestures plug-in's manager component, which reads touches and drives the gesture recognizers.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
}
