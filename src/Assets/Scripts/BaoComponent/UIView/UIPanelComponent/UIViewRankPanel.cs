/*
 * Rank panel view with seven rank categories (swing, change, up, strike, down, fangwen, taolun).
 * Each category has a TweenScale, an item transform and a sign transform, and most also have line,
 * label and shelter transforms. Every public method forwards one button event to the method with
 * the same or nearly the same name on uictrl. All switching, tweening and data loading therefore
 * happen in the controller.
 */
using UnityEngine;

public class UIViewRankPanel: UIViewBase
{
    public E.UICtrlRankPanel uictrl;

    public TweenScale swingTween;
    public TweenScale changeTween;
    public TweenScale upTween;
    /// <summary>
    /// This field is named strickTween, while the matching item and sign fields use strike.
    /// </summary>
    public TweenScale strickTween;
    public TweenScale downTween;
    public TweenScale fangwenTween;
    public TweenScale taolunTween;
    public Transform TitleRoot;
    public Transform swingRankItem;
    public Transform changeRankItem;
    public Transform upRankItem;
    public Transform strikeRankItem;
    public Transform downRankItem;
    public Transform fangwenRankItem;
    public Transform taolunRankItem;
    /// <summary>
    /// The sign for the up category is named fiveMinSign and is switched through
    /// OnChangeFiveMinSign.
    /// </summary>
    public Transform swingSign;
    public Transform changeSign;
    public Transform fiveMinSign;
    public Transform strikeSign;
    public Transform downSign;
    public Transform fangwenSign;
	public Transform taolunSign;
    /// <summary>
    /// The lines, labels and shelters cover six categories. Swing has none of them, and the up
    /// category's label and shelter are named top.
    /// </summary>
    public Transform upLine;
    public Transform downLine;
	public Transform strikeLine;
	public Transform fangwenLine;
	public Transform changeLine;
    public Transform taolunLine;
     
	public UILabel topLabel;
	public UILabel downLabel;
	public UILabel strikeLabel;
	public UILabel fangwenLabel;
    public UILabel taolunLabel;
	public UILabel changeLabel;
    /// <summary>
    /// shelter is a UISprite, while the per-category shelters are Transforms. OnCancleShelter
    /// leaves the choice of what to hide to the controller.
    /// </summary>
    public UISprite shelter;
    public Transform hide;
    public Transform topShelter;
    public Transform downShelter;
	public Transform strikeShelter;
	public Transform fangwenShelter;
    public Transform taolunShelter;
	public Transform changeShelter;

    public UILabel morelabel1;
    public UILabel morelabel2;

    /// <summary>
    /// trans and panelOffet are only stored here; no method in this class reads them.
    /// </summary>
    public Transform trans;
    public UIPanel panelOffet;

    /// <summary>
    /// No handler checks uictrl for null, so an unassigned controller throws NullReferenceException
    /// on click.
    /// </summary>
    public void OnReturnButtonClickHandler()
    {
        uictrl.OnReturnButtonClickHandler();
    }

    public void OnChangeSwingSign()
    {
        uictrl.OnChangeSwingSign();
    }

    public void OnChangeSign()
    {
        uictrl.OnChangeSign();
    }

    public void OnChangeFiveMinSign()
    {
        uictrl.OnChangeFiveMinSign();
    }

    public void OnChangeStrikeSign()
    {
        uictrl.OnChangeStrikeSign();
    }

    public void OnChangedownSign()
    {
        uictrl.OnChangedownSign();
    }

    public void OnChangefangwenSign()
    {
        uictrl.OnChangefangwenSign();
    }

    public void OnChangetaolunSign()
    {
        uictrl.OnChangetaolunSign();
    }

    public void OnTopMoreButton()
    {
        uictrl.OnTopMoreButton();
    }

    public void OnDownMoreButton()
    {
        uictrl.OnDownMoreButton();
    }

    public void OnStrikeMoreButton()
    {
        uictrl.OnStrikeMoreButton();
    }

    public void OnFangwenMoreButton()
    {
        uictrl.OnFangwenMoreButton();
    }

    public void OnTaolunMoreButton()
    {
        uictrl.OnTaolunMoreButton();
    }

    public void OnChangeMoreButton()
    {
        uictrl.OnChangeMoreButton();
    }

    /// <summary>
    /// OnMoreLabel1 and OnMoreLabel2 pair by number with the morelabel1 and morelabel2 fields.
    /// </summary>
    public void OnMoreLabel1()
    {
        uictrl.OnMoreLabel1();
    }
    public void OnMoreLabel2()
    {
        uictrl.OnMoreLabel2();
    }

    public void OnCancleShelter()
    {
        uictrl.OnCancleShelter();
    }
}
