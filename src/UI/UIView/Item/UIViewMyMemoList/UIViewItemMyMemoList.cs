/*
 * Background, title, time, content and line of one MyMemo row for its controller; the delete,
 * update and row clicks each go to uictrl.
 */
using UnityEngine;

public class UIViewItemMyMemoList : UIItemBase
{
    public E.UICtrlItemMyMemoList uictrl;
    public UISprite ground;
    public UILabel title;
    public UILabel timeinfo;
    public UILabel contentLabel;
    public UISprite line;

    public void OnClickDeleteHandler()
    {
        uictrl.OnClickDeleteHandler();
    }

    public void OnClickUpdateHandler()
    {
        uictrl.OnClickUpdateHandler();
    }

    public void OnClickHandler()
    {
        uictrl.OnClickHandler();
    }
}
