namespace E
{
    /// <summary>
    /// CommentManager 当前打开的子界面
    /// </summary>
    public enum ECommentPanel
    {
        /// <summary>
        /// Initial value; Open switches to List only from here.
        /// </summary>
        None,
        List,
        Comment,
    }
}
