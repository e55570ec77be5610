using System;

namespace E
{
    /// <summary>
    /// 数据模块基类
    /// </summary>
    [Serializable]
    public abstract class DataBase
    {
        /// <summary>
        /// 清空模块数据(退出登录等)
        /// </summary>
        public abstract void Clear();
    }
}
