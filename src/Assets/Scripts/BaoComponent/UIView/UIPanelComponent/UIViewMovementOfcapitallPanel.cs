/*
 * Panel view for capital flow. For main and retail money it holds flow sprites, line and point
 * transforms, position anchors, and value and percent labels. It also holds arrays of red and
 * green sprites, lines and points, three time labels and the tip objects. Its only behaviour is
 * forwarding the return button to uictrl.
 */
using UnityEngine;

public class UIViewMovementOfcapitallPanel : UIViewBase {
    public E.UICtrlMovementOfCapitalPanel uictrl;
    public UILabel title ;
    /// <summary>
    /// There are three flow sprites and three lines, but four points, positions and label pairs.
    /// Retail outflow has only a point, a position and labels.
    /// </summary>
    public UISprite mainoutfllow;
    public UISprite maininfllow;
    public UISprite retailinfllow;

    public Transform mainoutfllowline;
    public Transform maininfllowline;
    public Transform retailinfllowline;

    public Transform mainoutfllowpoint;
    public Transform maininfllowpoint;
    public Transform retailoutfllowpoint;
    public Transform retailinfllowpoint;

    public Transform mainoutfllowpos;
    public Transform maininfllowpos;
    public Transform retailoutfllowpos;
    public Transform retailinfllowpos;

    public UILabel mainoutfllowlabel;
    public UILabel maininfllowlabel;
    public UILabel retailinfllowlabel;
    public UILabel retailoutfllowlabel;

    public UILabel mainmoneyinfllow;
    public UILabel maininfllowpercent;
    public UILabel mainmoneyoutfllow;
    public UILabel mainoutfllowpercent;
    public UILabel retailmoneyinfllow;
    public UILabel retailinfllowpercent;

    public UILabel retailmoneyoutfllow;
    public UILabel retailoutfllowpercent;

    /// <summary>
    /// The array lengths come from the inspector, and nothing in this class reads the arrays.
    /// </summary>
    public UISprite[] redsprites;
    public UISprite[] greensprites;

    public Transform[] lines;
    public Transform[] points;

    public UILabel time1;
    public UILabel time2;
    public UILabel time3;

    public GameObject tipline;
    public GameObject tipobj;
    public GameObject tipbg;

    public void OnReturnClick()
    {
        uictrl.OnReturnClick();
    }
}
