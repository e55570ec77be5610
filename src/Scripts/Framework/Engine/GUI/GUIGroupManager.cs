/*
 * Keeps panels in numbered groups, each a list ordered from bottom to top, plus at most one mask
 * background per group id. Every move goes through RemoveUIFromGroup first, so a panel sits in at
 * most one list, and UpdateGroupDepth then renumbers that list. Empty groups are deleted, so the
 * last key of the SortedDictionary is always a front group that holds panels, which IsTop relies
 * on.
 */
using System.Collections.Generic;

namespace E
{
    /// <summary>
    /// 界面分组: 每组占GUIManager.GroupThickness个深度,组号越大越靠前,
    /// 组内按加入先后排列(UIDepth从1开始),组的遮罩背景(UIDepth为0)在组内所有界面之下
    /// </summary>
    public class GUIGroupManager
    {
        private readonly SortedDictionary<int, List<UICtrlBase>> _groups = new SortedDictionary<int, List<UICtrlBase>>();

        /// <summary>
        /// Keyed by group id; a mask can exist for an id with no panels, and BringGUIToFront still
        /// counts that id.
        /// </summary>
        private readonly Dictionary<int, UICtrlGroupColliderBg> _colliders = new Dictionary<int, UICtrlGroupColliderBg>();

        /// <summary>
        /// 把界面放到组的最上面
        /// </summary>
        public bool AddGUIToGroup(UICtrlBase ctrl, int groupId)
        {
            if (ctrl == null || groupId < 0)
            {
                return false;
            }
            // Removing first keeps the panel in one list and, if it was already in this group,
            // moves it to the top.
            RemoveUIFromGroup(ctrl);
            List<UICtrlBase> group;
            if (!_groups.TryGetValue(groupId, out group))
            {
                group = new List<UICtrlBase>();
                _groups.Add(groupId, group);
            }
            group.Add(ctrl);
            ctrl.GroupDepth = groupId;
            UpdateGroupDepth(groupId);
            return true;
        }

        /// <summary>
        /// 把界面单独放到所有组之上的新组里
        /// </summary>
        public bool BringGUIToFront(UICtrlBase ctrl)
        {
            if (ctrl == null)
            {
                return false;
            }
            if (IsTop(ctrl))
            {
                return true;
            }
            // Example: groups 0 and 3 plus a mask on 5 give front id 6; with nothing registered
            // the id is 0.
            int frontGroupId = 0;
            foreach (var pair in _groups)
            {
                frontGroupId = System.Math.Max(frontGroupId, pair.Key + 1);
            }
            foreach (var pair in _colliders)
            {
                frontGroupId = System.Math.Max(frontGroupId, pair.Key + 1);
            }
            return AddGUIToGroup(ctrl, frontGroupId);
        }

        /// <summary>
        /// 把界面放到target所在的组里,紧挨在target之上
        /// </summary>
        public bool BringGUIToFront(UICtrlBase ctrl, UICtrlBase target)
        {
            if (ctrl == null || target == null || ctrl == target)
            {
                return false;
            }
            List<UICtrlBase> group;
            int groupId = target.GroupDepth;
            // Fails when the target's GroupDepth does not name a group that actually holds it.
            if (!_groups.TryGetValue(groupId, out group) || !group.Contains(target))
            {
                return false;
            }
            // Removal runs before IndexOf, so if ctrl sat below target in the same list, target's
            // index is already shifted down.
            RemoveUIFromGroup(ctrl);
            group.Insert(group.IndexOf(target) + 1, ctrl);
            ctrl.GroupDepth = groupId;
            UpdateGroupDepth(groupId);
            return true;
        }

        public bool RemoveUIFromGroup(UICtrlBase ctrl)
        {
            if (ctrl == null)
            {
                return false;
            }
            // Masks live only in _colliders; removing one just unregisters it and does not destroy
            // it.
            if (ctrl.IsGroupCollider)
            {
                foreach (var pair in _colliders)
                {
                    if (pair.Value == ctrl)
                    {
                        _colliders.Remove(pair.Key);
                        return true;
                    }
                }
                return false;
            }
            foreach (var pair in _groups)
            {
                if (pair.Value.Remove(ctrl))
                {
                    int groupId = pair.Key;
                    // An emptied group is deleted so it no longer counts as the front group (its
                    // mask stays); returning right after keeps the foreach off the changed
                    // dictionary.
                    if (pair.Value.Count == 0)
                    {
                        _groups.Remove(groupId);
                    }
                    else
                    {
                        UpdateGroupDepth(groupId);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否在最上面(最前一组的最后一个)
        /// </summary>
        public bool IsTop(UICtrlBase ctrl)
        {
            List<UICtrlBase> top = null;
            // Leaves top at the list with the highest group id; groups are never empty, so its
            // last element exists.
            foreach (var pair in _groups)
            {
                top = pair.Value;
            }
            return ctrl != null && top != null && top[top.Count - 1] == ctrl;
        }

        public bool CheckHasCollider(int groupId)
        {
            return _colliders.ContainsKey(groupId);
        }

        /// <summary>
        /// 设置组的遮罩背景,替换掉原有的
        /// </summary>
        public void SetCollider(UICtrlGroupColliderBg collider, int groupId)
        {
            if (collider == null)
            {
                return;
            }
            UICtrlGroupColliderBg old;
            // Setting the same mask again does not destroy it; it is only re-initialised at depth
            // 0.
            if (_colliders.TryGetValue(groupId, out old) && old != collider)
            {
                old.Destroy();
            }
            collider.SetGroupCollider(groupId, 0);
            _colliders[groupId] = collider;
        }

        /// <summary>
        /// 去掉界面所在组的遮罩,界面回到默认组
        /// </summary>
        public void ResetCustomGroup(UICtrlBase ctrl)
        {
            if (ctrl == null)
            {
                return;
            }
            UICtrlGroupColliderBg collider;
            // The mask of the panel's current group is removed even if other panels still share
            // that group.
            if (_colliders.TryGetValue(ctrl.GroupDepth, out collider))
            {
                _colliders.Remove(ctrl.GroupDepth);
                collider.Destroy();
            }
            if (ctrl.GroupDepth != ctrl.DefaultGroupId)
            {
                AddGUIToGroup(ctrl, ctrl.DefaultGroupId);
            }
        }

        public void RemoveAllUI()
        {
            // Masks are destroyed, but panels are only dropped from the lists; their GroupDepth
            // and UIDepth keep their old values.
            foreach (var pair in _colliders)
            {
                pair.Value.Destroy();
            }
            _colliders.Clear();
            _groups.Clear();
        }

        /// <summary>
        /// 按组内顺序重排深度
        /// </summary>
        private void UpdateGroupDepth(int groupId)
        {
            // Example: list [A, B, C] gives A 1, B 2, C 3, leaving depth 0 for the mask.
            List<UICtrlBase> group = _groups[groupId];
            for (int i = 0; i < group.Count; i++)
            {
                group[i].UIDepth = i + 1;
            }
        }
    }
}
