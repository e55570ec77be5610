/*
 * Singleton holding the config lists sent by the server. OnUpdateConfig replaces the exchange and
 * notice lists and rebuilds DongtaiDzpList before broadcasting, so listeners see the rebuilt list.
 * UpdateDzpEditConfig replaces only the edit order and broadcasts the init-config event.
 */
using System.Collections.Generic;

namespace E
{
    /// <summary>
    /// 服务器下发的应用配置: 交易所、公告分类、行情编辑顺序
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// 动态里"全部"分类的交易所Id
        /// </summary>
        public const int ALL_DZP_ID = 0;

        private static AppConfig _instance;

        public static AppConfig Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AppConfig();
                }
                return _instance;
            }
        }

        public List<DzpConfig> AllDzpConfigs = new List<DzpConfig>();

        /// <summary>
        /// 动态页的交易所分类: "全部" + 显示的交易所(按order排序)
        /// </summary>
        public List<DzpConfig> DongtaiDzpList = new List<DzpConfig>();

        /// <summary>
        /// 用户编辑过的行情顺序,为空时按默认配置
        /// </summary>
        public List<DzpEditInfo> EditDzpConfigs = new List<DzpEditInfo>();

        public List<NoticeConfig> AllNoticeConfig = new List<NoticeConfig>();

        /// <summary>
        /// Linear scan that returns the first match, or null when the id is absent.
        /// </summary>
        public DzpConfig GetDzpConfigByDzpId(int dzpId)
        {
            for (int i = 0; i < AllDzpConfigs.Count; i++)
            {
                if (AllDzpConfigs[i].dzpId == dzpId)
                {
                    return AllDzpConfigs[i];
                }
            }
            return null;
        }

        public void OnUpdateConfig(PK_SC_InitConfigList msg)
        {
            // The message's lists are stored by reference, not copied.
            AllDzpConfigs = msg.dzpConfig;
            AllNoticeConfig = msg.noticeConfig;
            UpdateDongtaiDzpList();
            Messenger.Broadcast("OnUpdateInitConfig");
            Messenger.Broadcast("UpdateDongtaiDzpName");
        }

        public void UpdateDzpEditConfig(PK_SC_HangqingEdit msg)
        {
            EditDzpConfigs = msg.dzpEditConfig;
            Messenger.Broadcast("OnUpdateInitConfig");
        }

        private void UpdateDongtaiDzpList()
        {
            List<DzpConfig> list = new List<DzpConfig>();
            foreach (DzpConfig config in AllDzpConfigs)
            {
                // Hidden exchanges and any entry already using id 0 are skipped, so the added
                // "all" entry is the only one with that id.
                if (config.show && config.dzpId != ALL_DZP_ID)
                {
                    list.Add(config);
                }
            }
            // Example: orders 3, 1, 2 sort to 1, 2, 3, then "all" goes in at index 0. List.Sort is
            // not stable, so entries with equal order may swap.
            list.Sort((DzpConfig o1, DzpConfig o2) => o1.order.CompareTo(o2.order));

            DzpConfig all = new DzpConfig();
            all.dzpId = ALL_DZP_ID;
            all.dzpName = "全部";
            all.show = true;
            list.Insert(0, all);
            DongtaiDzpList = list;
        }
    }
}
