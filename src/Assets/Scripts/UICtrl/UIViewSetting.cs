/*
 * Holds the project id and cache size labels. About-us, send-comment, logout, delete-cache and
 * return are relayed to uictrl, and the labels are never written here.
 */
using UnityEngine;

public class UIViewSetting : UIViewBase
{
    public E.UICtrlSetting uictrl;

    public UILabel projectId;
    public UILabel cachSize;

    public void OnAboutUsClickHanlder()
    {
        uictrl.OnAboutUsClickHanlder();
    }

    public void OnSendCommentClickHandler()
    {
        uictrl.OnSendCommentClickHandler();
    }

    public void OnLogout()
    {
        uictrl.OnLogout();
    }

    public void DeleteCacheData()
    {
        uictrl.DeleteCacheData();
    }

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
