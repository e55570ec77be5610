/*
 * Singleton that passes click and location statistics through to HttpNetworkManager. It silently
 * drops them when that manager has no instance.
 */
namespace E
{
    /// <summary>
    /// 统计上报
    /// </summary>
    public class StatisticsManager
    {
        private static StatisticsManager _instance;

        public static StatisticsManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new StatisticsManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 新版点击统计
        /// </summary>
        /// <param name="type">统计项</param>
        /// <param name="Id1">分类(交易所等),-1为无</param>
        /// <param name="Id2">内容类型,-1为无</param>
        /// <param name="Id3">内容Id,-1为无</param>
        /// <param name="telephoneno">用户标识</param>
        /// <param name="tmpId">关键字</param>
        /// <param name="selfindex">自选藏品编号,给出时代替用户标识上报</param>
        public void SendNewStatistics(ENewStatisticsType type, int Id1 = -1, int Id2 = -1, int Id3 = -1, string telephoneno = "", string tmpId = null, string selfindex = null)
        {
            if (HttpNetworkManager.Instance == null)
            {
                return;
            }
            // selfindex replaces the user identifier whenever it is non-empty; for example,
            // telephoneno "a" with selfindex "12" sends "12". With neither set, a null telephoneno
            // is sent as an empty string.
            string uid = string.IsNullOrEmpty(selfindex) ? telephoneno : selfindex;
            // The -1 defaults for the three ids pass through as they are; this method adds no
            // validation.
            HttpNetworkManager.Instance.SendNewStatistics(type, Id1, Id2, Id3, uid ?? string.Empty, tmpId);
        }

        /// <summary>
        /// 位置统计
        /// </summary>
        /// <param name="location">统计位置</param>
        /// <param name="id">标签Id</param>
        /// <param name="p2">展示方式</param>
        public void SendStatiticsData(int location, int id, int p2 = 0)
        {
            if (HttpNetworkManager.Instance == null)
            {
                return;
            }
            // Arguments go through unchanged, and p2 is 0 when omitted.
            HttpNetworkManager.Instance.SendStatiticsData(location, id, p2);
        }
    }
}
