/*
 * Draws an intraday price chart and the panels beside it from a list of MinDeal records.
 * SetPointsValue stores the records and the reference price, then PreCheck builds a price range
 * centred on that price and a volume scale, and UpdatePoints turns each record into chart
 * coordinates drawn with pooled line segments (price, an optional mean line and volume bars).
 * UpdatePankouInfo fills the five buy and five sell levels, and UpdateDetailDataInfo lays out a
 * scrolling list of trade rows; prices are coloured red above the reference price and green below
 * it. While a touch is held, Update moves a crosshair to the nearest point and shows that record's
 * data, hiding the level panel until release. Update also schedules a tilt check about once a
 * second that opens or leaves the magnifier view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//分时图的绘制
namespace E
{
/// <summary>
/// A single instance is exposed through the static Instance property, assigned in Awake, so the
/// most recently awakened component is the one returned.
/// </summary>
public class UICtrlMinDealGraph : MonoBehaviour
{
    /// <summary>
    /// Price segments: UpdatePoints draws one between each pair of consecutive points, in blue.
    /// </summary>
    private UIItemPool<UICtrlItemMinLine> _itemPool = new UIItemPool<UICtrlItemMinLine>();
    /// <summary>
    /// Mean-line segments, drawn in yellow only when _isShowMean is set.
    /// </summary>
    private UIItemPool<UICtrlItemMinLine> _meanItemPool = new UIItemPool<UICtrlItemMinLine>();
    /// <summary>
    /// Volume bars. UpdatePoints draws one per record except the last, because it shares the
    /// segment loop.
    /// </summary>
    private UIItemPool<UICtrlItemMinCountLine> _countitemPool = new UIItemPool<UICtrlItemMinCountLine>();
    /// <summary>
    /// Detail rows for the normal layout (30 units apart). The magnifier pool further down holds
    /// rows spaced 55 apart; IsChangeItemInit picks which pool is used.
    /// </summary>
    private UIItemPool<UICtrlItemDetailData> _detailItemPool = new UIItemPool<UICtrlItemDetailData>();
    /// <summary>
    /// When true, UpdatePoints hides every price segment and Update reveals them again one at a
    /// time.
    /// </summary>
    private bool IsUseAnimation;
    [HideInInspector]
    public float pointInterval;
    [HideInInspector] 
    public float Height = 260;
    [HideInInspector]
    public float CountHeight = 160;
    public bool IsCanReturn;
    /// <summary>
    /// Selects the magnifier detail rows (55 apart, content pinned when there are fewer than 16
    /// entries) over the normal rows (30 apart, pinned when there are fewer than 17).
    /// </summary>
    public bool IsChangeItemInit;
    private UIItemPool<UICtrlItemDetailDataMagnifier> _detailItemMagnifierPool = new UIItemPool<UICtrlItemDetailDataMagnifier>();
    /// <summary>
    /// Width given to each volume bar, separate from LineWidth, which is used for the price and
    /// mean segments.
    /// </summary>
    public int MinLineWidth = 2; //最小的宽度
    public Transform itemRoot;
    public Transform TouchRoot;
    public Transform countItemRoot;
    public Transform line;
    public Transform line2;
    public UILabel priceLabel;
    public UISprite priceSprite;
    public GameObject GraphDataGo;
    public UILabel GraphPriceLabel;
    public UILabel GraphTopDownLabel;
    public UILabel GraphCountLabel;
    public UILabel GraphTimeLabel;
    public UILabel GraphMeanLabel;
    /// <summary>
    /// Records last passed to SetPointsValue, one per chart point, in drawing order.
    /// </summary>
    private List<MinDeal> _datas;
    /// <summary>
    /// Reference price for colours and percentages. When it is zero, SetLabelColor gives grey and
    /// the range and percentage labels are cleared.
    /// </summary>
    private float _ysPrice;
    /// <summary>
    /// Chart bounds from PreCheck, kept symmetric around _ysPrice so that the reference price sits
    /// at mid-height.
    /// </summary>
    private float _maxValue;
    private float _minValue;
    private int _maxCountValue;
    /// <summary>
    /// Chart units per unit of price. It is zero when the range is flat, which puts every point at
    /// y 0.
    /// </summary>
    private float _factor;
    private float _countFactor;
    public Transform YsPriceLine;
    public UILabel TopLabel;
    public UILabel DownLabel;
    public UILabel TopRateLabel;
    public UILabel DownRateLabel;
    public UILabel ysLabel;
    public GameObject PankouGo;
    public GameObject Show;
    public GameObject Hide;
    public GameObject FiveLevel;
    public GameObject DetailData;
    public GameObject TopFive;
    public GameObject TopThree;
    public UISprite TopBg;
    public GameObject TopDetailBg;
    public GameObject TopDetailData;
    public GameObject HasFiveline;
    public GameObject NotFiveline;
    public GameObject HasFiveDottedline;
    public GameObject NotFiveDottedline;
    public GameObject showFive;
    public GameObject refreshBg;
    public UILabel Buy1PriceLabel;
    public UILabel Buy2PriceLabel;
    public UILabel Buy3PriceLabel;
    public UILabel Buy4PriceLabel;
    public UILabel Buy5PriceLabel;
    public UILabel Buy1CountLabel;
    public UILabel Buy2CountLabel;
    public UILabel Buy3CountLabel;
    public UILabel Buy4CountLabel;
    public UILabel Buy5CountLabel;
    public UILabel Sell1PriceLabel;
    public UILabel Sell2PriceLabel;
    public UILabel Sell3PriceLabel;
    public UILabel Sell4PriceLabel;
    public UILabel Sell5PriceLabel;
    public UILabel Sell1CountLabel;
    public UILabel Sell2CountLabel;
    public UILabel Sell3CountLabel;
    public UILabel Sell4CountLabel;
    public UILabel Sell5CountLabel;
    public UILabel MinDate;
    public UITexture MinTexture;
    public Transform DetailDataRoot;
    public UIScrollView DetailDataScrollView;
    /// <summary>
    /// Last list handed to UpdateDetailDataInfo. OnEnable redraws it, and MoveUp and MoveDown look
    /// up entries in it by index.
    /// </summary>
    public List<DetailDataInfo> detailDataList = new List<DetailDataInfo>();
    /// <summary>
    /// Recycled rows for OnMoveUpdate, with itemList[0] the topmost row. MoveUp and MoveDown keep
    /// that order when they move a row from one end to the other.
    /// </summary>
    private List<UICtrlItemDetailData> itemList = new List<UICtrlItemDetailData>();
    /// <summary>
    /// True while the crosshair is shown. UpdatePankouInfo stores incoming data but leaves the
    /// level labels alone while this is set.
    /// </summary>
    private bool _showline = false;
    /// <summary>
    /// Real time of the last crosshair release (or of Awake); CheckShowTime measures from it.
    /// </summary>
    private float _lastShowLineTime = 0;
    public int LineWidth = 0;

    /// <summary>
    /// UI camera taken in Start; UpdateLinePos uses it to turn the touch position into world space.
    /// </summary>
    private Camera _cachedCamera;
    /// <summary>
    /// Chart coordinates per record: x = i * pointInterval, y = (price - _minValue) * _factor.
    /// </summary>
    private List<Vector3> _pointsValue = new List<Vector3>();
    private List<Vector3> _meanPointsValue = new List<Vector3>();

    /// <summary>
    /// Chooses whether the mean line is drawn, and which layout SetPankouVisible and SetLinePos
    /// apply.
    /// </summary>
    private bool _isShowMean = false;
    public Transform[] DashLine;

    public Transform[] ExpDashLine;

    /// <summary>
    /// When false, UpdateHasMore turns off drag-to-get-more and shows the no-more state.
    /// </summary>
    public bool HasMore=false;

    /// <summary>
    /// Volume-to-height scale from PreCheck. It keeps its previous value when no record has a
    /// positive volume.
    /// </summary>
    public float CountFactor
    {
        get { return _countFactor; }
    }

    public bool IsShowLine
    {
        get { return _showline; }
    }
    /// <summary>
    /// Scroll offset baseline used in OnMoveUpdate; Start sets it to 0.
    /// </summary>
    private float beginPos;
    private static UICtrlMinDealGraph _instance = null;

    public static UICtrlMinDealGraph Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Setting _lastShowLineTime here makes CheckShowTime return false for the first half second.
    /// It also registers OnMoreHandler as the scroll view's refresh callback.
    /// </summary>
    void Awake()
    {
        _lastShowLineTime = Time.realtimeSinceStartup;
        _instance = this;
        DetailDataScrollView.RefreshAction = OnMoreHandler;
    }
    /// <summary>
    /// 买卖3档的数据
    /// </summary>
    /// <param name="data"></param>
    public void UpdatePankouInfo(ThreeLevelInfo data)
    {
        _threeLevelInfo = data;
        if (_showline) return;
        if (data != null)
        {
            Buy1PriceLabel.text = data.buyprice1.ToString();
            Buy2PriceLabel.text = data.buyprice2.ToString();
            Buy3PriceLabel.text = data.buyprice3.ToString();
            Buy4PriceLabel.text = data.buyprice4.ToString();
            Buy5PriceLabel.text = data.buyprice5.ToString();
            Buy1CountLabel.text = data.buycount1.ToString();
            Buy2CountLabel.text = data.buycount2.ToString();
            Buy3CountLabel.text = data.buycount3.ToString();
            Buy4CountLabel.text = data.buycount4.ToString();
            Buy5CountLabel.text = data.buycount5.ToString();
            Sell1PriceLabel.text = data.sellprice1.ToString();
            Sell2PriceLabel.text = data.sellprice2.ToString();
            Sell3PriceLabel.text = data.sellprice3.ToString();
            Sell4PriceLabel.text = data.sellprice4.ToString();
            Sell5PriceLabel.text = data.sellprice5.ToString();
            Sell1CountLabel.text = data.sellcount1.ToString();
            Sell2CountLabel.text = data.sellcount2.ToString();
            Sell3CountLabel.text = data.sellcount3.ToString();
            Sell4CountLabel.text = data.sellcount4.ToString();
            Sell5CountLabel.text = data.sellcount5.ToString();

            SetLabelColor(data.buyprice1, Buy1PriceLabel);
            SetLabelColor(data.buyprice2, Buy2PriceLabel);
            SetLabelColor(data.buyprice3, Buy3PriceLabel);
            SetLabelColor(data.buyprice4, Buy4PriceLabel);
            SetLabelColor(data.buyprice5, Buy5PriceLabel);
            SetLabelColor(data.sellprice1, Sell1PriceLabel);
            SetLabelColor(data.sellprice2, Sell2PriceLabel);
            SetLabelColor(data.sellprice3, Sell3PriceLabel);
            SetLabelColor(data.sellprice4, Sell4PriceLabel);
            SetLabelColor(data.sellprice5, Sell5PriceLabel);
            // Count labels take the colour of their level's price, not of the count itself.
            SetLabelColor(data.buyprice1, Buy1CountLabel);
            SetLabelColor(data.buyprice2, Buy2CountLabel);
            SetLabelColor(data.buyprice3, Buy3CountLabel);
            SetLabelColor(data.buyprice4, Buy4CountLabel);
            SetLabelColor(data.buyprice5, Buy5CountLabel);
            SetLabelColor(data.sellprice1, Sell1CountLabel);
            SetLabelColor(data.sellprice2, Sell2CountLabel);
            SetLabelColor(data.sellprice3, Sell3CountLabel);
            SetLabelColor(data.sellprice4, Sell4CountLabel);
            SetLabelColor(data.sellprice5, Sell5CountLabel);
        }
        else
        {
            Buy1PriceLabel.text = "--";
            Buy2PriceLabel.text = "--";
            Buy3PriceLabel.text = "--";
            Buy4PriceLabel.text = "--";
            Buy5PriceLabel.text = "--";
            Buy1CountLabel.text = "--";
            Buy2CountLabel.text = "--";
            Buy3CountLabel.text = "--";
            Buy4CountLabel.text = "--";
            Buy5CountLabel.text = "--";
            Sell1PriceLabel.text = "--";
            Sell2PriceLabel.text = "--";
            Sell3PriceLabel.text = "--";
            Sell4PriceLabel.text = "--";
            Sell5PriceLabel.text = "--";
            Sell1CountLabel.text = "--";
            Sell2CountLabel.text = "--";
            Sell3CountLabel.text = "--";
            Sell4CountLabel.text = "--";
            Sell5CountLabel.text = "--";
        }
    }
    /// <summary>
    /// Unless the detail list was opened with OnClcikDetailButton, this switches the panel back to
    /// the levels and turns TopBg by 180 degrees. It differs from ShowFiveInfo only in which of
    /// TopThree and TopFive is shown and in hiding showFive.
    /// </summary>
    public void ShowThreeInfo()
    {
        if (!_isClickDetail)
        {
             DetailData.SetActive(false);
             FiveLevel.SetActive(true);
             TopBg.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
        }
        SetPankouVisible(true);
        refreshBg.SetActive(false);
        TopDetailBg.SetActive(false);
        TopThree.SetActive(true);
        TopFive.SetActive(false);
        TopBg.gameObject.SetActive(true);
        showFive.SetActive(false);
        // The header y offset is -10 or -22, depending on the market screen's setDetailPosition
        // flag. x stays 94 in both level views.
        if (UICtrlGoodsMarket.Instance.setDetailPosition)
        {
            TopDetailData.transform.localPosition = new Vector3(94,-10,0);
        }
        else
        {
            TopDetailData.transform.localPosition = new Vector3(94,-22,0);
        }
    }

    public void ShowFiveInfo()
    {
        if (!_isClickDetail)
        {
             DetailData.SetActive(false);
             FiveLevel.SetActive(true);
             TopBg.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
        }
        SetPankouVisible(true);
        refreshBg.SetActive(false);
        TopDetailBg.SetActive(false);
        TopFive.SetActive(true);
        TopThree.SetActive(false);
        TopBg.gameObject.SetActive(true);
        showFive.SetActive(true);
        if (UICtrlGoodsMarket.Instance.setDetailPosition)
        {
            TopDetailData.transform.localPosition = new Vector3(94,-10,0);
        }
        else
        {
            TopDetailData.transform.localPosition = new Vector3(94,-22,0);
        }
    }

    /// <summary>
    /// Shows the trade detail list in place of the levels, undoes the 180 degree turn of TopBg, and
    /// moves the header to x 0 or 40.
    /// </summary>
    public void NotShowFiveOrThreeInfo()
    {
        DetailData.SetActive(true);
        DetailDataScrollView.ResetPosition();
        SetPankouVisible(false);
        FiveLevel.SetActive(false);
        TopFive.SetActive(false);
        TopThree.SetActive(false);
        TopBg.gameObject.SetActive(false);
        TopDetailBg.SetActive(true);
        TopBg.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
        if (UICtrlGoodsMarket.Instance.setDetailPosition)
        {
            TopDetailData.transform.localPosition = new Vector3(0,-10,0);
        }
        else
        {
            TopDetailData.transform.localPosition = new Vector3(40,-22,0);
        }
    }


    /// <summary>
    /// chengjiao
    /// </summary>
    /// <param name="dataList"></param>
    public void UpdateDetailDataInfo(List<DetailDataInfo> dataList)
    {
        _detailItemPool.SetActive(false);
        _detailItemMagnifierPool.SetActive(false);
        detailDataList = dataList;
        // Hidden by default and shown again only in the branches where the list is long enough to
        // scroll.
        DetailDataScrollView.DragToRefresh.gameObject.SetActive(false);
        if (dataList != null)
        {
            if (IsChangeItemInit)
            {
                Vector3 pos = Vector3.zero;
                if (dataList.Count < 16)
                {
                    DetailDataScrollView.contentPivot = UIWidget.Pivot.TopLeft;
                    DetailDataScrollView.ResetPosition();
                    // The first row is pushed up so that a short list fills the slots from the
                    // top. With 10 entries, y starts at (15 - 10) * 55 = 275, and the rows sit at
                    // 275, 330 … 770.
                    pos = new Vector3(0, (15 - dataList.Count) * 55);
                    DetailDataScrollView.enabled = false;
                    refreshBg.SetActive(false);
                }
                else
                {
                    DetailDataScrollView.contentPivot = UIWidget.Pivot.BottomLeft;
                    pos = Vector3.zero;
                    DetailDataScrollView.DragToRefresh.gameObject.SetActive(true);
                    DetailDataScrollView.enabled = true;
                }
                for (int i = 0; i < dataList.Count; i++)
                {
                    UICtrlItemDetailDataMagnifier item = _detailItemMagnifierPool.GetItem(i, DetailDataRoot, pos);
                    pos += new Vector3(0, 55, 0);
                    item.Data = dataList[i];
                    // Child 1 of the row prefab is taken as the price label and child 2 as the
                    // count label. Reordering the prefab's children changes which label gets
                    // coloured.
                    SetLabelColor(dataList[i].price, item.UITrans.GetChild(1).GetComponent<UILabel>());
                    // A count above zero is shown green; zero or negative is shown red.
                    if (dataList[i].count > 0)
                    {
                        item.UITrans.GetChild(2).GetComponent<UILabel>().color = UIConstDefine.GreenColor;
                    }
                    else
                    {
                        item.UITrans.GetChild(2).GetComponent<UILabel>().color = UIConstDefine.RedLabelColor;
                    }
                    item.UITrans.gameObject.SetActive(true);
                }
            }
            else
            {
                Vector3 pos = Vector3.zero;
                if (dataList.Count < 17)
                {
                    DetailDataScrollView.contentPivot = UIWidget.Pivot.TopLeft;
                    DetailDataScrollView.ResetPosition();
                    // Same pinning with 30-unit rows and 16 slots: 4 entries start at (16 - 4) *
                    // 30 = 360.
                    pos = new Vector3(0, (16 - dataList.Count) * 30);
                    DetailDataScrollView.enabled = false;
                    refreshBg.SetActive(false);
                }
                else
                {
                    DetailDataScrollView.contentPivot = UIWidget.Pivot.BottomLeft;
                    pos = Vector3.zero;
                    DetailDataScrollView.DragToRefresh.gameObject.SetActive(true);
                    DetailDataScrollView.enabled = true;
                }
                for (int i = 0; i < dataList.Count; i++)
                {
                    UICtrlItemDetailData item = _detailItemPool.GetItem(i, DetailDataRoot, pos);
                    pos += new Vector3(0, 30, 0);
                    item.Data = dataList[i];
                    SetLabelColor(dataList[i].price, item.UITrans.GetChild(1).GetComponent<UILabel>());
                    if (dataList[i].count > 0)
                    {
                        item.UITrans.GetChild(2).GetComponent<UILabel>().color = UIConstDefine.GreenColor;
                    }
                    else
                    {
                        item.UITrans.GetChild(2).GetComponent<UILabel>().color = UIConstDefine.RedLabelColor;
                    }
                    item.UITrans.gameObject.SetActive(true);
                }
            }
            
        }
        else
        {
            // The null case only hides the normal pool here; the magnifier pool was already hidden
            // at the top of the method.
            _detailItemPool.SetActive(false);
            DetailDataScrollView.enabled = false;
            refreshBg.SetActive(false);
        }

        // UpdateHasMore runs before UpdatePosition, so the drag-to-get-more state is set before
        // the scroll view repositions.
        UpdateHasMore();
        DetailDataScrollView.UpdatePosition();
    }

    /// <summary>
    /// Grey when either price is zero or the two are equal, red above the reference and green below
    /// it. With a reference of 10, 10.5 is red and 9.8 is green.
    /// </summary>
    private void SetLabelColor(float price,UILabel label)
    {
        if (_ysPrice == 0 || price == 0)
        {
            label.color = UIConstDefine.Grey1LabelColor;
            return;
        }
        if (price > _ysPrice)
        {
            label.color = UIConstDefine.RedLabelColor;
        }
        else if (price< _ysPrice)
        {
            label.color = UIConstDefine.GreenColor;
        }
        else 
        {
            label.color = UIConstDefine.Grey1LabelColor;
        }
    }

    /// <summary>
    /// Null input hides all four chart and row pools and returns, leaving _datas and the range
    /// unchanged. Otherwise the order matters: PreCheck must set the range before UpdatePoints
    /// scales by it.
    /// </summary>
    public void SetPointsValue(List<MinDeal> datas, float ysprice,bool isShowMean = false)
    {
        if (datas == null)
        {
            _countitemPool.SetActive(false);
            _itemPool.SetActive(false);
            _meanItemPool.SetActive(false);
            _detailItemPool.SetActive(false);
            return;
        }
        _datas = datas;
        _ysPrice = ysprice;
        _isShowMean = isShowMean;
        PreCheck();
        UpdatePoints();
        // With an empty list the date label is cleared; otherwise it shows the month and day of
        // the first record.
        if (datas == null || datas.Count > 0)
            MinDate.text = string.Format("{0}月{1}日",datas[0].Date.Month,datas[0].Date.Day);
        else
            MinDate.text = string.Empty;
        // Reapplies the stored level data, since _showline may have blocked it earlier.
        UpdateThreeLevelInfoState();
    }

    /// <summary>
    /// Example: reference 10, range 9 to 11, Height 260 gives a _factor of 130. A record at index 3
    /// priced 10.5, with pointInterval 5, becomes (15, 195).
    /// </summary>
    public void UpdatePoints()
    {
        _pointsValue.Clear();
        for (int i = 0; i < _datas.Count; i++)
        {
            float v = i * pointInterval;
            float lv = (_datas[i].Transactionprice-_minValue) * _factor;
            _pointsValue.Add(new Vector3(v, lv, 0));
        }
        if (_isShowMean)
        {
            _meanPointsValue.Clear();
            for (int i = 0; i < _datas.Count; i++)
            {
                float v = i * pointInterval;
                float lv = (_datas[i].Mean-_minValue) * _factor;
                _meanPointsValue.Add(new Vector3(v, lv, 0));
            }
        }

        // All segments and bars are hidden before redrawing, so a shorter list leaves no stale
        // items active.
        _countitemPool.SetActive(false);
        _itemPool.SetActive(false);
        _meanItemPool.SetActive(false);
        // N points give N - 1 segments; segment i runs from point i to point i + 1 and is anchored
        // at x = i * pointInterval.
        for (int i = 0; i < _pointsValue.Count - 1; i++)
        {
            UICtrlItemMinLine item = _itemPool.GetItem(i, itemRoot, new Vector3(i * pointInterval, 0));
            item.Width = LineWidth;
            item.From = _pointsValue[i];
            item.To = _pointsValue[i + 1];
            item.UpdateItem(ELineColor.Blue);
            item.UITrans.gameObject.SetActive(true);

            UICtrlItemMinCountLine countitem = _countitemPool.GetItem(i, countItemRoot, new Vector3(i * pointInterval, 0));
            countitem.Mindealctrl = this;
            countitem.Width = MinLineWidth;
            countitem.Data = _datas[i];
            // A bar's colour comes from the price change against the previous record. The first
            // bar, which has no previous record, uses its own Pricechangeratio.
            if (i > 0)
            {
                countitem.SetColor(_datas[i].Transactionprice - _datas[i - 1].Transactionprice);
            }
            else
            {
                countitem.SetColor(_datas[i].Pricechangeratio);
            }
            countitem.UITrans.gameObject.SetActive(true);
        }
        if (_isShowMean)
        {
            for (int i = 0; i < _meanPointsValue.Count - 1; i++)
            {
                UICtrlItemMinLine item = _meanItemPool.GetItem(i, itemRoot, new Vector3(i * pointInterval, 0));
                item.Width = LineWidth;
                item.From = _meanPointsValue[i];
                item.To = _meanPointsValue[i + 1];
                item.UpdateItem(ELineColor.Yellow);
                item.UITrans.gameObject.SetActive(true);
            }
        }
        // The reference line is shown only when the reference price is positive and lies within
        // the current range.
        YsPriceLine.gameObject.SetActive(_ysPrice > 0 && _ysPrice <= _maxValue && _ysPrice >= _minValue);
        if (_ysPrice > 0)
        {
            ysLabel.text = _ysPrice.ToString();
            TopLabel.text = _maxValue.ToString();
            DownLabel.text = _minValue.ToString();
            TopLabel.color = _maxValue > _ysPrice ? UIConstDefine.RedColor : UIConstDefine.GreenColor;
            DownLabel.color = _minValue > _ysPrice ? UIConstDefine.RedColor : UIConstDefine.GreenColor;
            // Percent distance of each bound from the reference, rounded to 2 decimals. Max 11 and
            // reference 10 give 10%; min 9 gives -10%.
            TopRateLabel.text = (Math.Round(((_maxValue - _ysPrice) / _ysPrice) * 100, 2)) + "%";
            DownRateLabel.text = (Math.Round(((_minValue - _ysPrice) / _ysPrice) * 100, 2)) + "%";
            TopRateLabel.color = (_maxValue > _ysPrice ? UIConstDefine.RedColor : UIConstDefine.GreenColor);
            DownRateLabel.color = (_minValue > _ysPrice ? UIConstDefine.RedColor : UIConstDefine.GreenColor);
        }
        else
        {
            ysLabel.text = string.Empty;
            TopLabel.text = string.Empty;
            DownLabel.text = string.Empty;
            TopRateLabel.text = string.Empty;
            DownRateLabel.text = string.Empty;
        }
        // The animation state is armed here, and Update then reveals one segment every 0.03 s
        // through UpdatePoint.
        if (IsUseAnimation)
        {
            _ing = true;
            _curIndex = 0;
            _itemPool.SetActive(false);
        }
        // Shows the chart container that Clear hides.
        itemRoot.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only positive prices, positive means (when the mean line is on) and positive volumes count.
    /// Zero records do not pull the range down. If nothing qualifies, the previous range and scales
    /// stay.
    /// </summary>
    public void PreCheck()
    {
        List<float> valuesTrans = new List<float>();
        List<int> valuesVolume = new List<int>();
        foreach (var minDeal in _datas)
        {
            if (minDeal.Transactionprice > 0)
                valuesTrans.Add(minDeal.Transactionprice);
            if (_isShowMean && minDeal.Mean > 0)
            {
                valuesTrans.Add(minDeal.Mean);
            }
            if (minDeal.Transactioncount > 0)
                valuesVolume.Add(minDeal.Transactioncount);
        }
        valuesTrans.Sort();
        if (valuesTrans.Count > 0)
        {
            _maxValue = valuesTrans[valuesTrans.Count - 1];
            _minValue = valuesTrans[0];
            float maxabs = Mathf.Abs(_maxValue - _ysPrice);
            float minabs = Mathf.Abs(_minValue - _ysPrice);
            // The larger distance from the reference is used on both sides. Prices 9.5 to 11
            // around a reference of 10 give distances 0.5 and 1, so the range becomes 9 to 11.
            _maxValue = _ysPrice + Mathf.Max(maxabs, minabs);
            _minValue = _ysPrice - Mathf.Max(maxabs, minabs);
            // A zero-width range (for example, every price equal to the reference) gives factor 0
            // instead of dividing by zero.
            _factor = _maxValue == _minValue ? 0 : Height / (_maxValue - _minValue);
        }
        if (valuesVolume.Count > 0)
        {
            valuesVolume.Sort();
            _maxCountValue = valuesVolume[valuesVolume.Count - 1];
            // Largest volume 800 with CountHeight 160 gives 0.2 height per unit.
            _countFactor = CountHeight / _maxCountValue;
        }
    }

    void Start()
    {
        IsCanReturn = true;
        // UpdateLinePos needs this camera to map touches into the chart.
        _cachedCamera = GUIManager.Instance.CachedUIRoot.UIRootCamera;
        ResetPosition();
        beginPos = 0;
    }

    /// <summary>
    /// When the panel becomes active again, the last detail list is redrawn and scrolled back to
    /// its start.
    /// </summary>
    void OnEnable()
    {
        UpdateDetailDataInfo(detailDataList);
        DetailDataScrollView.ResetPosition();
    }

    public void ResetPosition()
    {
        DetailDataScrollView.ResetPosition();
    }
    /// <summary>
    /// Allows only one tilt-check coroutine to be pending. Each coroutine clears it after its
    /// one-second wait.
    /// </summary>
    private bool _isRotateChecking;

    private void OnDisable()
    {
        // Deactivating the object stops pending coroutines before they clear the flag. Resetting
        // it here lets checks start again after re-enabling.
        _isRotateChecking = false;
    }

    /// <summary>
    /// Each frame: the crosshair follows the touch, at most one animation step runs per 0.03 s of
    /// real time, and then a tilt check is scheduled if none is pending.
    /// </summary>
    void Update()
    {

        if (_showline)
        {
            UpdateLinePos();
        }
        if (_ing && Time.realtimeSinceStartup - _lasttime > 0.03f)
        {
            _lasttime = Time.realtimeSinceStartup;
            UpdatePoint();
        }

        if (_isRotateChecking)
            return;
        _isRotateChecking = true;
        // In the magnifier view the check looks for a tilt back; otherwise it looks for the tilt
        // that opens the magnifier.
        if (UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
        {
            StartCoroutine("RotateLandMagnifier");
        }
        else
        {
            StartCoroutine("RotateLand");
        }
    }

    /// <summary>
    /// The visible row index is estimated from the scroll offset, assuming 30-unit rows. Only rows
    /// from 20 before to 60 after that index stay active. A local y of -237 gives (63 + 237) / 30 =
    /// 10, so rows 0 to 70 stay on.
    /// </summary>
    private void UpdateChangeItemState()
    {
        int pos = int.Parse(CommonTools.GetTRUNC((63 - DetailDataScrollView.transform.localPosition.y) / 30));
        for (int i = _detailItemPool.Count - 1; i >= 0; i--)
        {
            if (i < pos - 20 || i > pos + 60)
            {
                _detailItemPool.ItemList[i].UITrans.gameObject.SetActive(false);
            }
            else
            {
                _detailItemPool.ItemList[i].UITrans.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Row recycling needs at least two rows. MoveUp runs once the top row, offset by the scroll
    /// position, goes past the 400 mark. MoveDown runs once the second row comes within 400.
    /// </summary>
    public void OnMoveUpdate()
    {
        if (itemList.Count < 2)
        {
            return;
        }
        float y = DetailDataScrollView.transform.localPosition.y - beginPos +itemList[0].UITrans.localPosition.y - 400;
        Debug.Log("up" + y);
        if ( y > 0)
        {
            MoveUp();
        }

        y = DetailDataScrollView.transform.localPosition.y - beginPos + itemList[1].UITrans.localPosition.y;
        Debug.Log("down" + y);

        if ( y < 400)
        {
            MoveDown();
        }
    }

    /// <summary>
    /// Moves the bottom row to 30 units above the top row and gives it the entry just before the
    /// top row's entry. It stops at the first entry. IndexOf returns the first match, so identical
    /// entries resolve to the earliest one.
    /// </summary>
    private void MoveUp()
    {
        UICtrlItemDetailData toDown = itemList[itemList.Count-1];
        UICtrlItemDetailData top = itemList[0];
        if (detailDataList.IndexOf(top.Data) == 0)
        {
            return;
        }
        toDown.UITrans.localPosition = new Vector3(0, top.UITrans.localPosition.y +30);
        itemList.Remove(toDown);
        itemList.Insert(0, toDown);
        toDown.Data = detailDataList[detailDataList.IndexOf(top.Data) -1];
        // Clearing this flag makes the scroll view recalculate its content bounds after the row
        // moves.
        DetailDataScrollView.mCalculatedBounds = false;
    }

    /// <summary>
    /// Mirror of MoveUp: the top row moves 30 units below the bottom row and takes the next entry.
    /// It stops at the last entry.
    /// </summary>
    private void MoveDown()
    {
        UICtrlItemDetailData toTop = itemList[0];
        UICtrlItemDetailData bottom = itemList[itemList.Count - 1];
        if (detailDataList.IndexOf(bottom.Data) == detailDataList.Count - 1)
        {
            return;
        }
        toTop.UITrans.localPosition = new Vector3(0, bottom.UITrans.localPosition.y - 30);
        itemList.Remove(toTop);
        itemList.Add(toTop);
        toTop.Data = detailDataList[detailDataList.IndexOf(bottom.Data) + 1];
        DetailDataScrollView.mCalculatedBounds = false;

    }

    /// <summary>
    /// With HasMore false, drag-to-get-more is turned off and the no-more state is shown.
    /// </summary>
    private void UpdateHasMore()
    {
        if (HasMore)
        {
        }
        else
        {
            DetailDataScrollView.CanDragToGetMore = false;
            DetailDataScrollView.DragToRefresh.NoMoreToGet();
            
        }
    }

    /// <summary>
    /// Requests more trade rows for the current goods id. StopRefreshLoad runs when the data
    /// arrives, while the control shows its get-more state.
    /// </summary>
    public void OnMoreHandler()
    {
        AppManager.Instance.MarketData.SendGetMoreDetailDataList(UICtrlGoodsMarket.Instance.Goodsid,StopRefreshLoad);
        DetailDataScrollView.DragToRefresh.DragToGetMore();
    }

    /// <summary>
    /// Requests the newest trade rows, using the same completion callback.
    /// </summary>
    public void DragRefresh()
    {
        AppManager.Instance.MarketData.SendGetNewDetailDataList(UICtrlGoodsMarket.Instance.Goodsid, StopRefreshLoad);
    }

    /// <summary>
    /// Ends both the top get-more state and the refresh state, and re-evaluates HasMore between the
    /// two calls.
    /// </summary>
    void StopRefreshLoad()
    {
        DetailDataScrollView.CallBackFromTopAfterRecvGetMoreData();
        UpdateHasMore();
        DetailDataScrollView.CallBackAfterRecvRefreshData();
    }

    void StopGetMoreLoad()
    {
        DetailDataScrollView.CallBackFromTopAfterRecvGetMoreData();
        UpdateHasMore();
    }

    /// <summary>
    /// Index of the next price segment the reveal animation will show.
    /// </summary>
    private int _curIndex = 0;
    private bool _ing = false;
    private float _lasttime = 0;

    /// <summary>
    /// Shows one segment per call. It stops after Count - 1 segments, or when the pool has no item
    /// at that index. At 0.03 s per step, 240 points take about 7.2 s.
    /// </summary>
    private void UpdatePoint()
    {
        if (_curIndex < _datas.Count - 1 && _itemPool.GetItem(_curIndex) != null)
        {
            _itemPool.GetItem(_curIndex).UITrans.gameObject.SetActive(true);
            _curIndex++;
        }
        else
        {
            _ing = false;
        }
    }

    /// <summary>
    /// On release, drag scrolling is turned back on for this object, the crosshair is hidden, and
    /// IsCanReturn is set true one frame later.
    /// </summary>
    public void OnPress(bool pressed)
    {
        if (!pressed)
        {
            transform.GetComponent<UIDragScrollView>().enabled = true;
            ShowLine(pressed);
            StartCoroutine(DelayToTurnFalse());
        }
        else
        {
            IsCanReturn = true;
        }
    }

    /// <summary>
    /// Turning the line off records the release time for CheckShowTime, hides the crosshair and
    /// data box, and reapplies the stored level data.
    /// </summary>
    public void ShowLine(bool pressed)
    {
        _showline = pressed;
        if(pressed)
        {
            UpdateLinePos();
        }
        else
        {
            _lastShowLineTime = (float)Time.realtimeSinceStartup;
            line.gameObject.SetActive(false);
            line2.gameObject.SetActive(false);
            priceLabel.gameObject.SetActive(false);
            UpdateThreeLevelInfoState();
            GraphDataGo.SetActive(false);
        }
    }

    /// <summary>
    /// Works from the first touch. A touch left of the first point snaps to index 0, and one right
    /// of the last point snaps to the last index. Otherwise it takes the first point whose window
    /// of half an interval on each side holds the x. With pointInterval 4, x 9.5 lies in 6 to 10
    /// around point 8, so index 2 is chosen.
    /// </summary>
    private void UpdateLinePos()
    {
        if (_datas != null && _datas.Count > 0)
        {
            // With no active touch, the crosshair stays where it was.
            if (Input.touchCount == 0)
            {
                return;
            }
            Vector3 pos = _cachedCamera.ScreenToWorldPoint(Input.touches[0].position);
            Vector3 pos2 = TouchRoot.InverseTransformPoint(pos);
            if (_pointsValue.Count > 0)
            {
                if (pos2.x < _pointsValue[0].x)
                {
                    SetLinePos(0);
                    return;
                }
            }
            if (_pointsValue.Count > 0)
            {
                if (pos2.x > _pointsValue[_pointsValue.Count - 1].x)
                {
                    SetLinePos(_pointsValue.Count - 1);
                    return;
                }
            }
            int ndex = 0;
            foreach (Vector3 v in _pointsValue)
            {
                if (v.x - pointInterval/2 <= pos2.x && pos2.x <= v.x + pointInterval/2)
                {
                    SetLinePos(ndex);
                    return;
                }
                ndex++;
            }
            line.gameObject.SetActive(false);
            line2.gameObject.SetActive(false);
            priceLabel.gameObject.SetActive(false);
            UpdateThreeLevelInfoState();
            GraphDataGo.SetActive(false);
        }
    }

    /// <summary>
    /// The vertical line moves to the point's x and the horizontal line to its y. The price tag is
    /// then placed on the side away from the pointer.
    /// </summary>
    private void SetLinePos(int index)
    {
        if (index >= _pointsValue.Count) return;
        Vector3 p = _pointsValue[index];

        line.localPosition = new Vector3(p.x, line.localPosition.y);
        line2.localPosition = new Vector3(line2.localPosition.x, p.y);
        line.gameObject.SetActive(true);
        line2.gameObject.SetActive(true);
        priceLabel.gameObject.SetActive(true);
        priceLabel.text = _datas[index].Transactionprice.ToString();
        priceSprite.width = priceLabel.width+8;
        if (_isShowMean&&!UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
        {
            // With the mean line in the normal view, a pointer in the left third places the tag
            // right-pivoted at the far side; elsewhere it sits left-pivoted at x 0.
            if (Input.mousePosition.x<Screen.width/3)
            {
                priceLabel.pivot = UIWidget.Pivot.Right;
                priceSprite.pivot = UIWidget.Pivot.Right;
                priceSprite.transform.localPosition = new Vector3(4,1);
                priceLabel.transform.localPosition = new Vector3(430 , line2.localPosition.y);
                
            }
            else
            {
                priceLabel.pivot = UIWidget.Pivot.Left;
                priceSprite.pivot = UIWidget.Pivot.Left;
                priceSprite.transform.localPosition = new Vector3(-4,1);
                priceLabel.transform.localPosition = new Vector3(0 , line2.localPosition.y);
            }

        }
        else if (!_isShowMean&&!UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
        {
            // Without the mean line, the split is half the screen width and the far-side x is 666.
            if (Input.mousePosition.x<Screen.width/2)
            {
                priceLabel.pivot = UIWidget.Pivot.Right;
                priceSprite.pivot = UIWidget.Pivot.Right;
                priceSprite.transform.localPosition = new Vector3(4,1);
                priceLabel.transform.localPosition = new Vector3(666 , line2.localPosition.y);
            }
            else
            {
                priceLabel.pivot = UIWidget.Pivot.Left;
                priceSprite.pivot = UIWidget.Pivot.Left;
                priceSprite.transform.localPosition = new Vector3(-4,1);
                priceLabel.transform.localPosition = new Vector3(-4 , line2.localPosition.y);
            }

        }
        else if (_isShowMean && UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
        {
            // In the magnifier view with the mean line, the split is at two fifths of the screen
            // width.
            if (Input.mousePosition.x < Screen.width *2/5f)
            {
                priceLabel.pivot = UIWidget.Pivot.Right;
                priceSprite.pivot = UIWidget.Pivot.Right;
                priceSprite.transform.localPosition = new Vector3(4, 1);
                priceLabel.transform.localPosition = new Vector3(1725, line2.localPosition.y);

            }
            else
            {
                priceLabel.pivot = UIWidget.Pivot.Left;
                priceSprite.pivot = UIWidget.Pivot.Left;
                priceSprite.transform.localPosition = new Vector3(-4, 1);
                priceLabel.transform.localPosition = new Vector3(0, line2.localPosition.y);
            }
        }
        else if (!_isShowMean && UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
        {
            if (Input.mousePosition.x < Screen.width / 2)
            {
                priceLabel.pivot = UIWidget.Pivot.Right;
                priceSprite.pivot = UIWidget.Pivot.Right;
                priceSprite.transform.localPosition = new Vector3(4, 1);
                priceLabel.transform.localPosition = new Vector3(2100, line2.localPosition.y);
            }
            else
            {
                priceLabel.pivot = UIWidget.Pivot.Left;
                priceSprite.pivot = UIWidget.Pivot.Left;
                priceSprite.transform.localPosition = new Vector3(-4, 1);
                priceLabel.transform.localPosition = new Vector3(-4, line2.localPosition.y);
            }
        }
        // The level panel is hidden while the crosshair data box is shown.
        SetPankouVisible(false);
        GraphDataGo.SetActive(true);
        GraphTimeLabel.text = _datas[index].Date.Hour + ":" + _datas[index].Date.Minute;
        GraphPriceLabel.text = _datas[index].Transactionprice.ToString();
        GraphMeanLabel.text = _datas[index].Mean.ToString();
        if (_ysPrice > 0)
        {
            // The change is shown as a percent of the reference price: 0.3 against 10 gives 3%.
            // With no reference price, the raw value is shown.
            GraphTopDownLabel.text = Math.Round(_datas[index].Pricechangeratio / _ysPrice * 100, 2)+"%";
        }
        else
        {
            GraphTopDownLabel.text = _datas[index].Pricechangeratio.ToString();
        }
        GraphCountLabel.text = _datas[index].Transactioncount.ToString();
        // A ratio of exactly zero leaves the labels in the colours they already had.
        if (_datas[index].Pricechangeratio > 0)
        {
            GraphTimeLabel.color = UIConstDefine.RedColor;
            GraphPriceLabel.color = UIConstDefine.RedColor;
            GraphTopDownLabel.color = UIConstDefine.RedColor;
            GraphMeanLabel.color = UIConstDefine.RedColor;
            GraphCountLabel.color = UIConstDefine.RedColor;

        }
        else if (_datas[index].Pricechangeratio < 0)
        {
            GraphTimeLabel.color = UIConstDefine.GreenColor;
            GraphPriceLabel.color = UIConstDefine.GreenColor;
            GraphTopDownLabel.color = UIConstDefine.GreenColor;
            GraphMeanLabel.color = UIConstDefine.GreenColor;
            GraphCountLabel.color = UIConstDefine.GreenColor;
        }
    }

    /// <summary>
    /// True once more than 0.5 s have passed since the last release, or since Awake.
    /// </summary>
    public bool CheckShowTime()
    {
        bool isCanShow = Time.realtimeSinceStartup - _lastShowLineTime > 0.5;
        return isCanShow;
    }

    /// <summary>
    /// The layout follows _isShowMean and the magnifier flag. It toggles the solid and dotted line
    /// sets, moves the reference, top and bottom price labels to a fixed x, and sets the horizontal
    /// crosshair line's length.
    /// </summary>
    public void SetPankouVisible(bool state)
    {
        if (_isShowMean)
        {
            PankouGo.SetActive(true);
            NotFiveline.SetActive(false);
            HasFiveline.SetActive(true);
            NotFiveDottedline.SetActive(false);
            HasFiveDottedline.SetActive(true);
            if (UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
            {
                ysLabel.gameObject.transform.localPosition = new Vector3(683,ysLabel.gameObject.transform.localPosition.y,0);
                TopLabel.gameObject.transform.localPosition = new Vector3(683,TopLabel.gameObject.transform.localPosition.y,0);
                DownLabel.gameObject.transform.localPosition = new Vector3(683,DownLabel.gameObject.transform.localPosition.y,0);
                line2.GetComponent<UISprite>().height = 1725;
            }
            else
            {
                ysLabel.gameObject.transform.localPosition = new Vector3(122,ysLabel.gameObject.transform.localPosition.y,0);
                TopLabel.gameObject.transform.localPosition = new Vector3(122,TopLabel.gameObject.transform.localPosition.y,0);
                DownLabel.gameObject.transform.localPosition = new Vector3(122,DownLabel.gameObject.transform.localPosition.y,0);
                line2.GetComponent<UISprite>().height = 432;
            }
        }
        else
        {
            PankouGo.SetActive(false);
            NotFiveline.SetActive(true);
            HasFiveline.SetActive(false);
            NotFiveDottedline.SetActive(true);
            HasFiveDottedline.SetActive(false);
            if (UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
            {
                ysLabel.gameObject.transform.localPosition = new Vector3(1070,ysLabel.gameObject.transform.localPosition.y,0);
                TopLabel.gameObject.transform.localPosition = new Vector3(1070,TopLabel.gameObject.transform.localPosition.y,0);
                DownLabel.gameObject.transform.localPosition = new Vector3(1070,DownLabel.gameObject.transform.localPosition.y,0);
                line2.GetComponent<UISprite>().height = 2100;
            }
            else
            {
                ysLabel.gameObject.transform.localPosition = new Vector3(355,ysLabel.gameObject.transform.localPosition.y,0);
                TopLabel.gameObject.transform.localPosition = new Vector3(355,TopLabel.gameObject.transform.localPosition.y,0);
                DownLabel.gameObject.transform.localPosition = new Vector3(355,DownLabel.gameObject.transform.localPosition.y,0);
                line2.GetComponent<UISprite>().height = 666;
            }
        }
    }

    /// <summary>
    /// Puts the detail scroll view back at y 63 with a matching clip offset. It shows the levels if
    /// a level header is active, and the detail list otherwise.
    /// </summary>
    public void OnClickFivelevelButton()
    {
        DetailDataScrollView.ResetPosition();
        DetailDataScrollView.transform.localPosition = new Vector3(0, 63, 0);
        DetailDataScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0,-63);
        if (TopFive.activeSelf || TopThree.activeSelf)
        {
            // Clearing this lets ShowThreeInfo and ShowFiveInfo switch the panel back to the
            // levels.
            _isClickDetail = false;
            FiveLevel.SetActive(true);
            DetailData.SetActive(false);
        }
        else
        {
            FiveLevel.SetActive(false);
            DetailData.SetActive(true);
        }
        refreshBg.SetActive(false);
        TopBg.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
    }

    /// <summary>
    /// Sends a statistics event and requests fresh trade rows without a callback. It then marks the
    /// detail list as chosen, so ShowThreeInfo and ShowFiveInfo leave it in place.
    /// </summary>
    public void OnClcikDetailButton()
    {
        StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsChangeFive);
        AppManager.Instance.MarketData.SendGetNewDetailDataList(UICtrlGoodsMarket.Instance.Goodsid,null);
        _isClickDetail = true;
        FiveLevel.SetActive(false);
        DetailData.SetActive(true);
        DetailDataScrollView.transform.localPosition = new Vector3(0, 63, 0);
        DetailDataScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -63);
        TopBg.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        DetailDataScrollView.ResetPosition();
        DetailDataScrollView.isCanRefresh = true;
    }

    /// <summary>
    /// Empties every level, crosshair and range label, hides the level panel, and hides the chart
    /// container that UpdatePoints shows again.
    /// </summary>
    public void Clear()
    {
        Buy1PriceLabel.text = string.Empty;
        Buy2PriceLabel.text = string.Empty;
        Buy3PriceLabel.text = string.Empty;
        Buy4PriceLabel.text = string.Empty;
        Buy5PriceLabel.text = string.Empty;
        Buy1CountLabel.text = string.Empty;
        Buy2CountLabel.text = string.Empty;
        Buy3CountLabel.text = string.Empty;
        Buy4CountLabel.text = string.Empty;
        Buy5CountLabel.text = string.Empty;
        Sell1PriceLabel.text = string.Empty;
        Sell2PriceLabel.text = string.Empty;
        Sell3PriceLabel.text = string.Empty;
        Sell4PriceLabel.text = string.Empty;
        Sell5PriceLabel.text = string.Empty;
        Sell1CountLabel.text = string.Empty;
        Sell2CountLabel.text = string.Empty;
        Sell3CountLabel.text = string.Empty;
        Sell4CountLabel.text = string.Empty;
        Sell5CountLabel.text = string.Empty;
        PankouGo.SetActive(false);
        GraphPriceLabel.text = string.Empty;
        GraphTopDownLabel.text = string.Empty;
        GraphCountLabel.text = string.Empty;
        GraphTimeLabel.text = string.Empty;
        GraphMeanLabel.text = string.Empty;
        TopLabel.text = string.Empty;
        DownLabel.text = string.Empty;
        TopRateLabel.text = string.Empty;
        DownRateLabel.text = string.Empty;
        SetPankouVisible(false);
        MinDate.text = string.Empty;
        itemRoot.parent.gameObject.SetActive(false);
    }

    private void UpdateThreeLevelInfoState()
    {
        UpdatePankouInfo(_threeLevelInfo);
    }

    /// <summary>
    /// Waits one frame before setting IsCanReturn.
    /// </summary>
    private IEnumerator DelayToTurnFalse()
    {
        yield return null;
        IsCanReturn = true;
    }

    /// <summary>
    /// After one second, clears the pending flag so that Update can schedule the next check. A
    /// sideways tilt with acceleration x above 0.85 leaves the magnifier view.
    /// </summary>
    private IEnumerator RotateLandMagnifier()
    {
        yield return new WaitForSeconds(1);
        _isRotateChecking = false;
        if (Input.acceleration.x > 0.85f)
        {
            UICtrlGoodsMarketMagnifier.Instance.OnReturnMagnifier();
        }
    }

    /// <summary>
    /// After one second, clears the pending flag. A tilt with acceleration x below -0.85, when the
    /// market screen allows it, opens the magnifier view.
    /// </summary>
    private IEnumerator RotateLand()
    {
        yield return new WaitForSeconds(1);
        _isRotateChecking = false;
        if (Input.acceleration.x < -0.85f && UICtrlGoodsMarket.Instance.IsCanLandProfit)
        {
            UICtrlGoodsMarket.Instance.OnClickMagnifier();
        }
    }

    /// <summary>
    /// Last level data received. UpdateThreeLevelInfoState reapplies it once the crosshair is gone.
    /// </summary>
    private ThreeLevelInfo _threeLevelInfo;
    private bool _isClickDetail = false;
}
}
