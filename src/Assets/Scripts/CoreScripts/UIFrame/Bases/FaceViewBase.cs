namespace E
{
    /// <summary>
    /// 列表条目界面的基类: 条目界面只保存控件引用,逻辑在对应的条目控制类中
    /// </summary>
    public class FaceViewBase : UIItemBase
    {
    }
}
