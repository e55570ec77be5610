/*
 * Keeps a fixed set of image buttons as one group: it records the last button marked selected,
 * forwards clicks to a configurable target by method name, and shows or hides buttons while
 * closing the gaps between them. OnAwake saves each button's starting local position. Those
 * positions then act as ordered layout slots, and RepositionButtons fills them with whichever
 * buttons end up visible, so every later visibility change depends on that first snapshot.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 按钮组
/// </summary>
public class UIButtonGroup : UIItemBase
{
    /// <summary>
    /// 按钮点击消息事件发送对象
    /// </summary>
    public GameObject SendMessageTarget;

    /// <summary>
    /// 接受回调的方法名
    /// </summary>
    public string Function;

    /// <summary>
    /// 按钮数组
    /// </summary>
    public EasyImageButton[] ButtonArray;

    /// <summary>
    /// 上次单击的按钮
    /// </summary>
    EasyImageButton _prevButton;

    /// <summary>
    /// Local positions captured in OnAwake, one per ButtonArray entry. They are used as ordered
    /// slots, not as each button's own home.
    /// </summary>
    Vector3[] _buttonPos;

    /// <summary>
    /// The last visibility request, kept as parallel arrays: _indexArray[i] names a button index
    /// and _visibleArray[i] is its wanted state.
    /// </summary>
    int[] _indexArray;
    bool[] _visibleArray;

    /// <summary>
    /// 当前选中的按钮
    /// </summary>
    public EasyImageButton CurButton
    {
        get { return _prevButton; }
    }

    protected override void OnAwake()
    {
        // Runs once, so ButtonArray must already be filled and its entries non-null; buttons added
        // later get no slot.
        int num = ButtonArray.Length;

        _buttonPos = new Vector3[num];

        for (int i = 0; i < num; i++)
        {
            _buttonPos[i] = ButtonArray[i].CachedTransform.localPosition;
        }
    }

    /// <summary>
    /// 处理按钮的单击回调
    /// </summary>
    public void OnButtonClick()
    {
        // The clicked button is read from EasyImageButton's static CurClick rather than passed in.
        // Nothing is sent if it is null, and the selection is not changed here.
        if (EasyImageButton.CurClick != null)
        {
            int btnId = EasyImageButton.CurClick.ButtonId;
            if (SendMessageTarget != null && !string.IsNullOrEmpty(Function))
            {
                // DontRequireReceiver means a target without a matching method is ignored instead
                // of raising an error.
                SendMessageTarget.SendMessage(Function, btnId, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// 选择一个按钮
    /// </summary>
    public void SelectTagButton(int index)
    {
        if (ButtonArray != null && ButtonArray.Length > index)
        {
            // The earlier selected button keeps its IsSelect flag; SelectNone clears only the
            // button stored in _prevButton.
            ButtonArray[index].IsSelect = true;
            _prevButton = ButtonArray[index];
        }
    }


    /// <summary>
    /// 多少ID的按钮被选中。
    /// </summary>
    /// <param name="BtnId">按钮Id</param>
    public void SelectTagButtonById(int BtnId)
    {
        for (int i = 0; i < ButtonArray.Length; i++)
        {
            // Only the first matching id is selected; with no match the selection is unchanged.
            if (ButtonArray[i].ButtonId == BtnId)
            {
                ButtonArray[i].IsSelect = true;
                _prevButton = ButtonArray[i];
                break;
            }
        }
    }

    /// <summary>
    /// 清空已选项
    /// </summary>
    public void SelectNone()
    {
        if (_prevButton != null)
        {
            _prevButton.IsSelect = false;
            _prevButton = null;
        }
    }

    public void SetButtonVisible(int[] indexArray, bool[] visibleArray)
    {
        _indexArray = indexArray;
        _visibleArray = visibleArray;

        RepositionButtons();
    }

    /// <summary>
    /// 设置某一个按钮的显隐，并保持原按钮显隐情况
    /// </summary>
    public void SetButtonVisible(int index, bool visible)
    {
        if (ButtonArray != null)
        {
            int num = ButtonArray.Length;

            if (index < num)
            {
                // Builds a request covering every button, mapping index i to i, so the other
                // buttons keep their present state while one changes.
                int[] indexArr = new int[num];
                for (int i = 0; i < num; i++)
                {
                    indexArr[i] = i;
                }

                bool[] visibleArr = new bool[num];
                for (int i = 0; i < num; i++)
                {
                    var button = ButtonArray[i];

                    if (button != null)
                    {
                        visibleArr[i] = button.Visible;
                    }
                }
                // For example, with three visible buttons and index 1 set to false, the request
                // becomes true, false, true.
                visibleArr[index] = visible;

                SetButtonVisible(indexArr, visibleArr);
            }
        }
    }

    /// <summary>
    /// 按钮排布
    /// </summary>
    private void RepositionButtons()
    {
        // Nothing moves unless both arrays are set and equal in length.
        if (_indexArray == null || _visibleArray == null || _indexArray.Length != _visibleArray.Length) return;

        // Starts from each non-null button's current active state, keyed by its position in
        // ButtonArray.
        Dictionary<int, bool> indexToVisibleMap = new Dictionary<int, bool>();
        for (int i = 0; i < ButtonArray.Length; i++)
        {
            var button = ButtonArray[i];
            if (button != null)
            {
                indexToVisibleMap.Add(i, button.gameObject.activeSelf);
            }
        }

        Dictionary<int, bool> inputNewVisibleMap = new Dictionary<int, bool>();
        for (int i = 0; i < _indexArray.Length; i++)
        {
            // Add throws on a repeated index, so each index may appear only once per request, and
            // each must lie within ButtonArray.
            inputNewVisibleMap.Add(_indexArray[i], _visibleArray[i]);
        }

        List<int> visibleArrayOriginalIndex = new List<int>();

        foreach (var keyValPair in inputNewVisibleMap)
        {
            indexToVisibleMap[keyValPair.Key] = keyValPair.Value;
            var button = ButtonArray[keyValPair.Key];
            if (button != null)
            {
                button.gameObject.SetActive(keyValPair.Value);
            }
        }

        foreach (var keyValPair in indexToVisibleMap)
        {
            if (keyValPair.Value)
            {
                visibleArrayOriginalIndex.Add(keyValPair.Key);
            }
        }

        // Visible buttons fill slots from 0 upward. With four buttons and button 1 hidden, buttons
        // 0, 2 and 3 take the first three saved positions and the fourth slot stays empty.
        for (int i = 0; i < visibleArrayOriginalIndex.Count; i++)
        {
            int btnIndex = visibleArrayOriginalIndex[i];
            var button = ButtonArray[btnIndex];
            if (button != null)
            {
                button.transform.localPosition = _buttonPos[i];
            }
        }
    }

    /// <summary>
    /// 设置某一个按钮的文字
    /// </summary>
    public void SetButtonText(int index, string value)
    {
        if (ButtonArray == null) return;
        if (index < 0 || index >= ButtonArray.Length) return;

        if (ButtonArray[index] != null)
        {
            ButtonArray[index].Text = value; 
        }
    }
}
