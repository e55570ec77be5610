namespace E
{
    /// <summary>
    /// 背景遮罩类型, 决定界面打开时是否弹出背景遮罩
    /// </summary>
    public enum EUIShadeType
    {
        // 0 为界面默认值(不弹出遮罩), 见 UICtrlBase.ShowImpl/CloseImpl
        ShadeType1 = 1,
    }
}
