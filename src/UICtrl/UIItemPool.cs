/*
 * CreateItem always appends, so a new item lands at index Count whatever index was asked for, and
 * callers fill from 0 upward to keep indexes matching list positions. Items are never destroyed
 * here: Remove only drops the reference, and hidden items stay in ItemList for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    /// <summary>
    /// 列表条目池: 条目按下标复用,刷新列表时先全部隐藏,
    /// 再按下标取出要显示的条目,不够时新建
    /// </summary>
    public class UIItemPool<T> where T : BaseUICtrlItem, new()
    {
        public List<T> ItemList = new List<T>();

        public int Count
        {
            get { return ItemList.Count; }
        }

        /// <summary>
        /// 取出下标处的条目并显示,没有时返回null
        /// </summary>
        public T GetItem(int index)
        {
            // An out-of-range index gives null and creates nothing.
            T item = GetUnItem(index);
            if (item != null)
            {
                SetItemActive(item, true);
            }
            return item;
        }

        /// <summary>
        /// 取出下标处的条目并显示,没有时在parent下新建
        /// </summary>
        public T GetItem(int index, Transform parent)
        {
            // Past the end, a new item is created under parent at the origin and appended; if Init
            // fails, null comes back and nothing is added.
            if (index >= ItemList.Count)
            {
                return CreateItem(parent, Vector3.zero);
            }
            T item = GetItem(index);
            // Reparents only when the parent differs.
            if (item != null && item.UITrans != null && parent != null && item.UITrans.parent != parent)
            {
                GUITools.SetParent(item.UITrans, parent);
            }
            return item;
        }

        /// <summary>
        /// 取出下标处的条目,放到parent下的pos处并显示,没有时新建
        /// </summary>
        public T GetItem(int index, Transform parent, Vector3 pos)
        {
            // New items get pos through Init; reused ones have it set below.
            if (index >= ItemList.Count)
            {
                return CreateItem(parent, pos);
            }
            // The position is set after reparenting, so it is local to the new parent.
            T item = GetItem(index, parent);
            if (item != null && item.UITrans != null)
            {
                item.UITrans.localPosition = pos;
            }
            return item;
        }

        /// <summary>
        /// 取出下标处的条目,不改变显示状态
        /// </summary>
        public T GetUnItem(int index)
        {
            // A negative index gives null instead of throwing.
            if (index < 0 || index >= ItemList.Count)
            {
                return null;
            }
            return ItemList[index];
        }

        public void Add(T item)
        {
            ItemList.Add(item);
        }

        public void Insert(int index, T item)
        {
            ItemList.Insert(index, item);
        }

        public bool Remove(T item)
        {
            return ItemList.Remove(item);
        }

        /// <summary>
        /// 显示或隐藏所有条目
        /// </summary>
        public void SetActive(bool active)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                SetItemActive(ItemList[i], active);
            }
        }

        public void Update()
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].Update();
            }
        }

        private T CreateItem(Transform parent, Vector3 pos)
        {
            T item = new T();
            // A failed item is logged and left out of the list.
            if (!item.Init(parent, pos))
            {
                TKLog.LogError("{0} init failed in UIItemPool!", typeof(T).Name);
                return null;
            }
            ItemList.Add(item);
            return item;
        }

        private static void SetItemActive(T item, bool active)
        {
            // Null items and items without a UITrans are skipped.
            if (item != null && item.UITrans != null)
            {
                item.UITrans.gameObject.SetActive(active);
            }
        }
    }
}
