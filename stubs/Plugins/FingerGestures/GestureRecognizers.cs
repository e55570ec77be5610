// Stand-in for FingerGestures' gesture recognizer components: they keep the object their gesture messages are sent to.
using UnityEngine;

public abstract class GestureRecognizer : MonoBehaviour
{
    public GameObject EventMessageTarget;
}

public class SwipeRecognizer : GestureRecognizer
{
}
