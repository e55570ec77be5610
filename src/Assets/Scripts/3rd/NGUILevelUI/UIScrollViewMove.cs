/*
 * Decides frame by frame which of two scroll views receives drags from three caller-filled lists
 * of UIDragScrollView items. A drag that is horizontal retargets every item to mscrollView and
 * clears hmove. A drag with vertical movement retargets them to rootScrollView, but only while
 * hmove is still set. Every press sets hmove again, so a gesture that has turned horizontal stays
 * on mscrollView until the next press. Each drag event is measured against the one before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIScrollViewMove : MonoBehaviour
{
    public UIScrollView mscrollView;
    public UIScrollView rootScrollView;
    Vector2 first = Vector2.zero;
    Vector2 second = Vector2.zero;
    bool hmove = false;

    List<UIDragScrollView> quizDragInfo = new List<UIDragScrollView>();
    List<UIDragScrollView> quizBuDragInfo = new List<UIDragScrollView>();
    List<UIDragScrollView> quizBuDragInfo1 = new List<UIDragScrollView>();

    /// <summary>
    /// The setter stores the caller's list itself, so items the caller adds later are also
    /// retargeted.
    /// </summary>
    public List<UIDragScrollView> QuizDragInfo
    {
        set { quizDragInfo = value; }
        get { return quizDragInfo; }
    }
    public List<UIDragScrollView> QuizBuDragInfo
    {
        set { quizBuDragInfo = value; }
        get { return quizBuDragInfo; }
    }
    public List<UIDragScrollView> QuizBuDragInfo1
    {
        set { quizBuDragInfo1 = value; }
        get { return quizBuDragInfo1; }
    }


    public void Awake()
    {
    }

    void OnGUI()
    {
        #region 左右上下滑动判断
        if (Event.current.type == EventType.MouseDown)
        {
            hmove = true;
            first = Event.current.mousePosition;
        }
        if (Event.current.type == EventType.MouseDrag)
        {
            second = Event.current.mousePosition;
            // Horizontal means a vertical change under 0.1 and a horizontal change over 3 pixels.
            // From (100,200), a move to (105,200) is horizontal. A move to (105,201) falls to the
            // vertical branch.
            if (Mathf.Abs(second.y - first.y) < 0.1)
            {
                if (second.x < first.x - 3 || second.x > first.x + 3)
                {
                    for (int i = 0; i < quizDragInfo.Count; i++)
                    {
                        quizDragInfo[i].scrollView = mscrollView;
                    }
                    for (int i = 0; i < quizBuDragInfo.Count; i++)
                    {
                        quizBuDragInfo[i].scrollView = mscrollView;
                    }
                    for (int i = 0; i < quizBuDragInfo1.Count; i++)
                    {
                        quizBuDragInfo1[i].scrollView = mscrollView;
                    }
                    hmove = false;
                }
            }
            else if (second.y < first.y || second.y > first.y)
            {
                // Once a horizontal move has cleared hmove, later vertical motion in the same
                // gesture does not hand the items back.
                if (hmove)
                {
                    for (int i = 0; i < quizDragInfo.Count; i++)
                    {
                        quizDragInfo[i].scrollView = rootScrollView;
                    }
                    for (int i = 0; i < quizBuDragInfo.Count; i++)
                    {
                        quizBuDragInfo[i].scrollView = rootScrollView;
                    }
                    for (int i = 0; i < quizBuDragInfo1.Count; i++)
                    {
                        quizBuDragInfo1[i].scrollView = rootScrollView;
                    }
                }
            }
            // The next drag event is measured from this position.
            first = second;
        }
        #endregion
    }
}
