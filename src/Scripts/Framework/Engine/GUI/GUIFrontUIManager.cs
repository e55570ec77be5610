/*
 * Opens and closes front panels through GUIManager. OpenUI gets or registers the controller,
 * initialises it if needed and brings it to the front. It then refreshes an already open panel or
 * opens a closed one, and moves it to the end of OpenList. CloseUI closes a panel and returns it
 * to its default group. Nothing here removes entries from OpenList, so TopCtrl scans back from the
 * end for the last one still open.
 */
using System;
using System.Collections.Generic;

namespace E
{
    /// <summary>
    /// 前台界面管理: 详情页、提示框等叠在主界面之上的界面,
    /// 每次打开放到最前面,按打开先后记录; 已开着的界面再打开时刷新(RefreshPanel)
    /// 界面控制器与GUIManager共用(同一个类型只有一个实例)
    /// </summary>
    public class GUIFrontUIManager
    {
        private static GUIFrontUIManager _instance;

        public static GUIFrontUIManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GUIFrontUIManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 经本管理器打开过的界面,按最近一次打开的先后排列(关闭后仍保留,再打开时移到最后)
        /// </summary>
        public List<UICtrlBase> OpenList = new List<UICtrlBase>();

        /// <summary>
        /// 没有UICtrlBase标记,由本管理器加到GUIManager里的界面类型
        /// </summary>
        private readonly HashSet<Type> _addedCtrlTypes = new HashSet<Type>();

        /// <summary>
        /// 最上面一个还开着的界面
        /// </summary>
        public UICtrlBase TopCtrl
        {
            get
            {
                // Example: with OpenList [A, B, C] and C closed, the result is B; if none is open,
                // null.
                for (int i = OpenList.Count - 1; i >= 0; i--)
                {
                    if (OpenList[i].IsOpen)
                    {
                        return OpenList[i];
                    }
                }
                return null;
            }
        }

        public T OpenUI<T>(object parameter = null, bool ignoreAnim = false) where T : UICtrlBase
        {
            UICtrlBase ctrl = GetCtrl<T>(true);
            if (ctrl == null)
            {
                TKLog.LogWarning("{0} has been destroied, open failed!", typeof(T).Name);
                return null;
            }

            // Controllers that are already initialised skip InitUI; a failed init aborts before
            // the panel is brought to front.
            if (!ctrl.IsInit && GUIManager.Instance.InitUI(ctrl) == null)
            {
                TKLog.LogError("{0} init failed, open failed!", typeof(T).Name);
                return null;
            }

            // This runs before the open check, so reopening an open panel also raises it.
            GUIManager.Instance.BringDynamicGUIToFront(ctrl);
            if (ctrl.IsOpen)
            {
                ctrl.RefreshPanel();
                MoveToLast(ctrl);
                return (T)ctrl;
            }

            // A failed open sends the panel back to its default group and returns null without
            // adding it to OpenList.
            if (!ctrl.Open(parameter, ignoreAnim))
            {
                ResetGroup(ctrl);
                return null;
            }
            if (ctrl.IsOpen)
            {
                MoveToLast(ctrl);
            }
            return (T)ctrl;
        }

        public bool CloseUI<T>(bool ignoreAnim = false) where T : UICtrlBase
        {
            // With create false, an unregistered type has no controller to close, so nothing is
            // added to GUIManager.
            UICtrlBase ctrl = GetCtrl<T>(false);
            if (ctrl == null)
            {
                return false;
            }
            return CloseUI(ctrl, ignoreAnim);
        }

        public bool CloseUI(UICtrlBase target, bool ignoreAnim = false)
        {
            if (target == null)
            {
                TKLog.LogWarning("target is null!, close failed!");
                return false;
            }
            // A panel that was never initialised or is already closed counts as closed: true is
            // returned and its group is left alone.
            if (!target.IsInit || !target.IsOpen)
            {
                return true;
            }
            bool closed = target.Close(ignoreAnim);
            ResetGroup(target);
            return closed;
        }

        /// <summary>
        /// 关闭所有前台界面,后打开的先关
        /// </summary>
        public void CloseAllUI()
        {
            // Walks a snapshot from the end, so the most recently opened panel closes first;
            // entries already closed are skipped by CloseUI.
            List<UICtrlBase> list = new List<UICtrlBase>(OpenList);
            for (int i = list.Count - 1; i >= 0; i--)
            {
                CloseUI(list[i], false);
            }
        }

        /// <summary>
        /// 取界面控制器: 标记了UICtrlBase的由GUIManager启动时创建,
        /// 其它的第一次打开时加到GUIManager里(创建并Awake)
        /// </summary>
        private UICtrlBase GetCtrl<T>(bool create) where T : UICtrlBase
        {
            Type type = typeof(T);
            // Attributed types are looked up directly; other types are added once, and the set
            // stops the same type being added twice.
            if (!Attribute.IsDefined(type, typeof(UICtrlBaseAttribute)) && !_addedCtrlTypes.Contains(type))
            {
                if (!create)
                {
                    return null;
                }
                GUIManager.Instance.AddCtrl<T>();
                _addedCtrlTypes.Add(type);
            }
            return GUIManager.Instance.GetUI<T>();
        }

        private void MoveToLast(UICtrlBase ctrl)
        {
            // Remove then Add keeps each controller in the list at most once.
            OpenList.Remove(ctrl);
            OpenList.Add(ctrl);
        }

        /// <summary>
        /// 关闭后回到默认组,让出最前面的组
        /// </summary>
        private void ResetGroup(UICtrlBase ctrl)
        {
            // Skipped for uninitialised controllers and for ones already in their default group.
            if (ctrl.IsInit && ctrl.GroupDepth != ctrl.DefaultGroupId)
            {
                GUIManager.Instance.ResetGUIToDefaultGroupId(ctrl);
            }
        }
    }
}
