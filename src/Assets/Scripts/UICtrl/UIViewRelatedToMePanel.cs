/*
 * Holds four UIViewMainTagTishi badges for the to-me, comment, dashang-me and like-me counts, plus
 * the dashang-me and like-me entry transforms. Five clicks are relayed to uictrl, and no badge
 * value is set from this class.
 */
using UnityEngine;

public class UIViewRelatedToMePanel : UIViewBase
{
    public E.UICtrlRelatedToMePanel uictrl;

    public UIViewMainTagTishi tomeNum;
    public UIViewMainTagTishi commentNum;
    public UIViewMainTagTishi dashangMeNum;
    public UIViewMainTagTishi likeMeNum;

    public Transform dashangMeTrans;
    public Transform likeMeTrans;

    public void OnClickGetComment()
    {
        uictrl.OnClickGetComment();
    }

    public void OnClickRelatedTome()
    {
        uictrl.OnClickRelatedTome();
    }

    public void OnClickDashangMeHandler()
    {
        uictrl.OnClickDashangMeHandler();
    }

    public void OnClickLikeMeHandler()
    {
        uictrl.OnClickLikeMeHandler();
    }

    /// <summary>
    /// Like the other handlers, this one needs uictrl assigned, or it throws
    /// NullReferenceException.
    /// </summary>
    public void OnReturnHandler()
    {
        uictrl.OnReturnHandler();
    }
}
