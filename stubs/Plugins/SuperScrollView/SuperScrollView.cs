// Stand-in for SuperScrollView (LoopListView2, LoopListViewItem2): every index of the list is built and shown; there is no viewport.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SuperScrollView
{
    public class LoopListViewInitParam
    {
    }

    public class LoopListView2 : MonoBehaviour
    {
        Func<LoopListView2, int, LoopListViewItem2> mOnGetItemByIndex;
        int mItemTotalCount;
        readonly List<LoopListViewItem2> mShownItems = new List<LoopListViewItem2>();
        readonly List<LoopListViewItem2> mPool = new List<LoopListViewItem2>();

        public int ItemTotalCount { get { return mItemTotalCount; } }

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex, LoopListViewInitParam initParam = null)
        {
            mOnGetItemByIndex = onGetItemByIndex;
            SetListItemCount(itemTotalCount);
        }

        public void SetListItemCount(int itemCount, bool resetPos = true)
        {
            mItemTotalCount = itemCount;
            RefreshAllShownItem();
        }

        // Hands every shown item back to the pool and asks the callback again for each index, as the library does for
        // the items in view; the callback takes items from the pool through NewListViewItem.
        public void RefreshAllShownItem()
        {
            if (mOnGetItemByIndex == null) return;
            mPool.AddRange(mShownItems);
            mShownItems.Clear();
            for (int i = 0; i < mItemTotalCount; i++)
            {
                LoopListViewItem2 item = mOnGetItemByIndex(this, i);
                if (item == null) break;
                item.ItemIndex = i;
                item.gameObject.SetActive(true);
                item.transform.SetSiblingIndex(i);
                mShownItems.Add(item);
            }
            foreach (LoopListViewItem2 item in mPool) if (item) item.gameObject.SetActive(false);
        }

        // The row prefab is scene data: a child of the list named after the prefab is copied when the scene has one, else
        // the row is a fresh object named after the prefab.
        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            LoopListViewItem2 item = mPool.Find(x => x && x.ItemPrefabName == itemPrefabName);
            if (item != null)
            {
                mPool.Remove(item);
                return item;
            }
            Transform template = transform.Find(itemPrefabName);
            var go = template != null ? UnityEngine.Object.Instantiate(template.gameObject, transform, false) : new GameObject(itemPrefabName);
            go.transform.SetParent(transform, false);
            go.SetActive(true);
            item = go.GetComponent<LoopListViewItem2>() ?? go.AddComponent<LoopListViewItem2>();
            item.ItemPrefabName = itemPrefabName;
            item.ParentListView = this;
            return item;
        }

        public LoopListViewItem2 GetShownItemByItemIndex(int index)
        {
            return mShownItems.Find(x => x.ItemIndex == index);
        }

        // Every item is already in view, so there is nothing to scroll.
        public void MovePanelToItemIndex(int itemIndex, float offset)
        {
        }
    }

    public class LoopListViewItem2 : MonoBehaviour
    {
        public int ItemIndex { get; set; }
        public string ItemPrefabName { get; set; }
        public bool IsInitHandlerCalled { get; set; }
        public LoopListView2 ParentListView { get; set; }
    }
}
