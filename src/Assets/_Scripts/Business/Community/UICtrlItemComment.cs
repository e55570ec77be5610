namespace E
{
    /// <summary>
    /// 评论列表的条目: 显示一条评论,第一条不显示分隔线
    /// </summary>
    public class UICtrlItemComment : UICtrlSubItemComment
    {
        /// <summary>
        /// 是否是列表中的第一条,在设置Data前赋值
        /// </summary>
        public bool isTheFirst;

        private EComment _comment;

        public new EComment Data
        {
            get { return _comment; }
            set
            {
                _comment = value;
                base.Data = value;
                if (_comment != null)
                {
                    IsTheFirst = isTheFirst;
                }
            }
        }

        public UICtrlItemComment()
        {
        }
    }
}
