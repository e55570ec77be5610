/*
 * Tab header whose IsSelect setter shows the underline and switches the title between red and
 * grey.
 */
using UnityEngine;

public class UICtrlChangeGoodsInformationPanel : MonoBehaviour {
    public UILabel TitleLabel;
    public GameObject LineSprite;
    private bool _isSelected;
    public bool IsSelect
    {
        set
        {
            _isSelected = value;
            LineSprite.SetActive(_isSelected);
            if (_isSelected)
            {
                TitleLabel.color = UIConstDefine.RedLabelColor;
            }
            else
            {
                TitleLabel.color = UIConstDefine.GreyLabelColor;
            }
        }
    }
}
