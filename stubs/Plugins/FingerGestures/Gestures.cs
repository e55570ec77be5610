// Stand-in for FingerGestures' gesture classes: the recognized gestures the host hands to the app (tap, long press, pinch, swipe).
public abstract class Gesture
{
}

public abstract class DiscreteGesture : Gesture
{
}

public abstract class ContinuousGesture : Gesture
{
}

/// <summary>
/// Unlike FingerGestures, holds no tap position.
/// </summary>
public class TapGesture : DiscreteGesture
{
}

public class LongPressGesture : DiscreteGesture
{
}

public class PinchGesture : ContinuousGesture
{
    // Change of the distance between the two fingers since the last update, in pixels (positive when spreading).
    public float Delta;
}

public class SwipeGesture : DiscreteGesture
{
    public FingerGestures.SwipeDirection Direction;
}
