namespace E
{
    /// <summary>
    /// 界面所属的游戏状态, 见 UICtrlBaseAttribute
    /// </summary>
    public enum GameStatus
    {
    }
}
