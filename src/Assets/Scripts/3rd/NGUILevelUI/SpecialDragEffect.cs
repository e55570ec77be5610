/*
 * Watches press and drag events in OnGUI to decide whether a top panel should slide up or back
 * down, and Update then animates that slide. A press counts only when its height as a fraction of
 * the screen lies between hpmin and hpmax. An upward drag after such a press sets top, but only
 * while UICtrlSpecialTopicPanel.Instance.dragEffect is true. Any downward drag sets down. Each
 * direction also switches panelClip to its own clip region.
 */
using UnityEngine;
using E;

public class SpecialDragEffect : MonoBehaviour
{

    Vector2 first = Vector2.zero;
    Vector2 second = Vector2.zero;
    bool top;
    bool down;
    bool checkPos;
    public UIPanel panelClip;
    public Transform topPanel;
    private float hpmax = 0.9234375f;
    private float hpmin = 0.215625f;

	void Start () 
    {
        panelClip.baseClipRegion = new Vector4(0, -430, 724, 908);
        topPanel.localPosition = new Vector3(0f, 0f, 0);
	}

	void OnGUI () 
    {
        if (Event.current.type == EventType.MouseDown)
        {
            first = Event.current.mousePosition;
            float height = Screen.height;
            float y = first.y / height;
            // GUI coordinates grow downward from the top edge. On a 640-pixel screen, y = 320
            // gives 0.5 and passes, while y = 100 gives about 0.156 and fails.
            if (y >= hpmin && y <= hpmax)
            {
                checkPos = true;
            }
            else
            {
                checkPos = false;
            }
        }
        if (Event.current.type == EventType.MouseDrag)
        {
            second = Event.current.mousePosition;
            // A smaller y than the previous event means the finger moved up the screen.
            if (second.y < first.y && UICtrlSpecialTopicPanel.Instance.dragEffect && checkPos)
            {
                top = true;
                down = false;
            }
            else if (second.y > first.y)
            {
                down = true;
                top = false;
            }
            // Each drag event is compared with the previous event, not with the original press
            // point.
            first = second;
        }
	}

	void Update () 
    {
        if (top)
        {
            panelClip.baseClipRegion = new Vector4(0, -352, 724, 1062);
            // Rises 10 units per frame and snaps to 344 once reached. Starting from 0, it adds up
            // to 350 and then clamps to 344 on the next frame.
            if (topPanel.localPosition.y >= 344f)
            {
                topPanel.localPosition = new Vector3(0f, 344f, 0);
                top = false;
            }
            else
            {
                topPanel.localPosition += new Vector3(0f, 10f, 0);
            }     
        }
        else if (down)
        {
            panelClip.baseClipRegion = new Vector4(0, -430, 724, 908);
            // Falls 100 units per frame and snaps to 0 once within 100. From 344 it passes 244,
            // 144 and 44, then clamps to 0.
            if (topPanel.localPosition.y <= 100f)
            {
                topPanel.localPosition = new Vector3(0f, 0f, 0);
                down = false;
            }
            else
            {
            topPanel.localPosition -= new Vector3(0f, 100f, 0);
            }
        }
	}
}
