using System;

namespace E
{
    /// <summary>
    /// 界面动画样式, 按位组合保存在 UICtrlBase._uiStyle (short) 中
    /// </summary>
    [Flags]
    public enum EUIAnimStyle
    {
        FadeIn = 1 << 0,
        FadeOut = 1 << 1,
        MoveIn = 1 << 2,
        MoveOut = 1 << 3,
        ScaleIn = 1 << 4,
        ScaleOut = 1 << 5,
    }
}
