using UnityEngine;

/// <summary>
/// UI常量类  分层.........
/// </summary>
public class UIConstDefine
{
    /// <summary>
    /// 悬停高亮显示时间
    /// </summary>
    public const float TipsDaly = 0.5f;

    /// <summary>
    /// UI Root 的最大高度
    /// </summary>
    public const int UIMaxHeight = 4000;

    /// <summary>
    /// UI Root 的最小高度
    /// </summary>
    public const int UIMinHeight = 720;

    /// <summary>
    /// UI正常渲染的宽度
    /// </summary>
    public const int UINormalWidth = 1280;

    /// <summary>
    /// UI正常渲染的高度
    /// </summary>
    public const int UINormalHeight = 720;

    /// <summary>
    /// 组1渲染层
    /// </summary>
    public const int Group1Layer = 1;
    /// <summary>
    /// 组2渲染层
    /// </summary>
    public const int Group2Layer = 2;
    /// <summary>
    /// 组3渲染层
    /// </summary>
    public const int Group3Layer = 3;
    /// <summary>
    /// 组4渲染层
    /// </summary>
    public const int Group4Layer = 4;
    /// <summary>
    /// 组5渲染层
    /// </summary>
    public const int Group5Layer = 5;
    /// <summary>
    /// 大厅子界面的UI类型(与 UICtrlBase 默认的 _uiType 相同, 不小于50时分组取界面的 DefaultGroupId)
    /// </summary>
    public const int UIPANEL_HALL_LEVEL_CHILD = 51;


    /// <summary>
    /// 创建界面的位置
    /// </summary>
    public static Vector3 UIPosition = new Vector3(0, 1000, 0);
    /// <summary>
    /// 创建界面的位置(OutScreen)
    /// </summary>
    public static Vector3 UIOutScreenPosition = new Vector3(3000, 0, 0);

    /// <summary>
    /// 按钮动效默认悬停动效
    /// </summary>
    public static readonly Vector3 defaultHoverScale = new Vector3(1.1f, 1.1f, 1.1f);

    /// <summary>
    /// 按钮动效默认按下动效
    /// </summary>
    public static readonly Vector3 defaultPressScale = new Vector3(1.05f, 1.05f, 1.05f);

    /// <summary>
    /// Keyframe(time, value) gives each key flat tangents. The values rise slowly at first and then
    /// faster: 7.4% at a quarter of the time, 25% at half, 50% at three quarters. The curve is one
    /// shared object, so changing its keys changes every animation that uses this default.
    /// </summary>
    public static readonly AnimationCurve defaultAnimationCurve = new AnimationCurve(
       new Keyframe(0, 0),
       new Keyframe(0.25f, 0.074f),
       new Keyframe(0.5f, 0.25f),
       new Keyframe(0.75f, 0.5f),
       new Keyframe(1, 1)
   );

    /// <summary>
    /// 红色UIColor
    /// </summary>
    public static Color RedColor = new Color(224 / 255f, 62 / 255f, 63 / 255f);

    /// <summary>
    /// 绿色UIColor
    /// </summary>
    public static Color GreenColor = new Color(0 / 255f, 143 / 255f, 25 / 255f);

    /// <summary>
    /// 按钮没选中颜色
    /// </summary>
    public static Color DownButtonLabel = new Color(0.2f, 0.2f, 0.2f);

    /// <summary>
    /// 按钮选中颜色
    /// </summary>
    public static Color NowButtonLabel = new Color(224 / 255f, 62 / 255f, 63 / 255f);

    /// <summary>
    /// 红色label字体
    /// </summary>
    public static Color RedLabelColor = new Color(224 / 255f, 62 / 255f, 63 / 255f);

    /// <summary>
    /// 灰色label字体
    /// </summary>
    public static Color GreyLabelColor = new Color(96 / 255f, 94 / 255f, 97 / 255f);

    /// <summary>
    /// 灰色标题
    /// </summary>
    public static Color Grey1LabelColor = new Color(0.6f, 0.6f, 0.6f);

    /// <summary>
    /// 灰色文本
    /// </summary>
    public static Color Grey2LabelColor = new Color(91 / 255f, 91 / 255f, 91 / 255f);

    /// <summary>
    /// 灰色背景色
    /// </summary>
    public static Color GreyGroundColor = new Color(245 / 255f, 245 / 255f, 245 / 255f);

    /// <summary>
    /// 紫色label字体
    /// </summary>
    public static Color PurpleLabelColor = new Color(153 / 255f, 0 / 255f, 225 / 255f);

    /// <summary>
    /// 橙色
    /// </summary>
    public static Color NoFinishColor = new Color(243 / 255f, 128 / 255f, 6 / 255f);

    /// <summary>
    /// 青色
    /// </summary>
    public static Color FinishColor = new Color(53 / 255f, 184 / 255f, 127 / 255f);

    /// <summary>
    /// 白色
    /// </summary>
    public static Color WhiteColor = new Color(255 / 255f, 255 / 255f, 255 / 255f);

    /// <summary>
    /// 未填未编辑的颜色
    /// </summary>
    public static Color NoWriteQuestionColor = new Color(235 / 255f, 235 / 255f, 235 / 255f);

    /// <summary>
    /// 黑色
    /// </summary>
    public static Color BlockColor = new Color(0 / 255f, 0 / 255f, 0 / 255f);
}
