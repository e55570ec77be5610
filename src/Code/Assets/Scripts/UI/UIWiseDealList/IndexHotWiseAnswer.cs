/*
 * Fills and lays out one hot question-and-answer list item. Setting Data runs UpdateItem, which
 * writes the price and question text and trims it with LimitHeight. UpdateTrans then places the
 * answer block for finished items and sizes the backgrounds from Height. Clicking opens the detail
 * view for the bound data.
 */
using UnityEngine;
using E;
using System.Text.RegularExpressions;

public class IndexHotWiseAnswer : MonoBehaviour
{

    public UILabel content;
    public Transform answer;
    public UILabel answerContent;
    public UILabel price;
    public UISprite ground;
    public UISprite answerGround;
    public Transform container;
    EInterlocutionInfo _data;

    #region Event Handler
    /// <summary>
    /// 绑定至预设中，点击进入问答详情
    /// </summary>
    public void OnClickButtonHandler()
    {
        // Does nothing until Data has been assigned.
        if (_data != null)
        {
            GUIManager.Instance.IsAskComment = true;
            MarketManager.Instance.OpenInterlocutionArticle(_data);
        }
    }
    #endregion

    #region Properties

    public EInterlocutionInfo Data
    {
        get { return _data; }
        set
        {
            _data = value;
            UpdateItem();
        }
    }

    /// <summary>
    /// Reads answerGround.height, so that must be set first; for an unfinished item it also zeroes
    /// answerContent.height. Example: unfinished, content 100, answerGround 80 gives 12 + 100 + 80
    /// = 192.
    /// </summary>
    public int Height
    {
        get
        {
            int offset = 150;

            if (_data != null && !_data.isFinish)
            {
                answerContent.height = 0;
                offset -= 138;
            }

            return offset + content.height + answerGround.height;
        }
    }
    #endregion

    public void UpdateItem()
    {
        if (_data != null)
        {
            price.text = _data.price.ToString();
            content.text = "[00000000]空" + _data.price + "[4f4f4fff]" + _data.content;
            LimitHeight(content, 176);
            UpdateTrans();
        }
    }

    void UpdateTrans()
    {
        Vector3 offset = new Vector3(0.0f, -44, 0.0f);
        offset += Vector3.down * content.height;
        if(_data.isFinish)
        {
            answer.gameObject.SetActive(true);
            offset += Vector3.down * 10;
            answer.localPosition = offset;
            answerContent.text = "[838383ff]" + _data.answerName + "：[4f4f4fff]" + _data.answerContent;
            LimitHeight(answerContent, 132);
        }
        else
        {
            answer.gameObject.SetActive(false);
        }

        // Set before ground because Height reads answerGround.height.
        answerGround.height = 80 + answerContent.height;
        ground.height = Height;
        // Shifts the container down by however much the background exceeds 295; at exactly 295 it
        // sits at -1249.
        container.localPosition = new Vector3(0.0f, -1249, 0.0f) + Vector3.down * (ground.height - 295);
    }

    public virtual void LimitHeight(UILabel label, int height)
    {
        // A height of 0 keeps the label's current height.
        if (label.height > height && height != 0)
        {
            label.height = height;
        }
        string outString = string.Empty;
        bool wraped = label.Wrap(label.text, out outString, label.height);

        // Text did not fit: cut any tag left open after the last "[", drop two more characters and
        // add an ellipsis; with under two characters the label is left untouched.
        if (!wraped)
        {
            int startPos = outString.LastIndexOf("[");
            int endPos = outString.LastIndexOf("]");
            if (startPos > endPos)
            {
                outString = outString.Substring(0, startPos);
            }
            if (outString.Length < 2)
            {
                return;
            }
            outString = outString.Substring(0, outString.Length - 2);

            outString += "...";
        }

        // Removes every whitespace character, line breaks included.
        label.text = Regex.Replace(outString, "\\s", string.Empty);
    }
}
