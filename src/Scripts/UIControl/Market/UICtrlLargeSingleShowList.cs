/*
 * Clicking sends the panel a title and a count parsed from this object's name, then hides the
 * list.
 */
using UnityEngine;
using E;

public class UICtrlLargeSingleShowList : MonoBehaviour
{
    public UILabel showListName;
    public GameObject showListObj;

    private string showTitle = string.Empty;

    void OnClick()
    {
        if (transform.parent.name == "volume")
        {
            showTitle = "成交量" + showListName.text;
        }
        else
        {
            showTitle = "成交额" + showListName.text;
        }
        UICtrlLargeSinglePanel.Instance.ShowListTitle(showTitle);
        // The name must be an integer string, or int.Parse throws after ShowListTitle has already
        // run.
        int count = int.Parse(transform.name);
        UICtrlLargeSinglePanel.Instance.SendRequest(count);
        showListObj.SetActive(false);
    }
}
