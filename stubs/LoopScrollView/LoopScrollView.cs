// Stand-in for the third-party NGUI loop scroll view: a manager that shows one item per entry of
// its data list, cloning an item template and reusing the clones on each refresh, and the item
// base class that receives its entry.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of a scroll view item; the manager hands it its data entry.</summary>
public class LoopBaseItem : MonoBehaviour
{
    private void Awake()
    {
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }

    public virtual void UpdateData(object updateData)
    {
    }
}

/// <summary>Shows itemDatas as items cloned from itemPrefab under content.</summary>
public class LoopScrollViewManager : MonoBehaviour
{
    /// <summary>The item template; it carries a LoopBaseItem.</summary>
    public GameObject itemPrefab;
    /// <summary>Where the items go; this object when unset.</summary>
    public Transform content;
    public List<object> itemDatas = new List<object>();

    private readonly List<LoopBaseItem> m_items = new List<LoopBaseItem>();

    /// <summary>The items made so far, shown or not, in data order.</summary>
    public List<LoopBaseItem> GetItemScripts()
    {
        return m_items;
    }

    /// <summary>Makes one shown item per data entry and hands each its entry; spare items hide.</summary>
    public void RefreshLoopScrollView()
    {
        Transform parent = content != null ? content : transform;
        while (m_items.Count < itemDatas.Count && itemPrefab != null)
        {
            GameObject go = Instantiate(itemPrefab, parent);
            go.name = itemPrefab.name + m_items.Count;
            LoopBaseItem item = go.GetComponent<LoopBaseItem>();
            if (item == null)
            {
                Destroy(go);
                break;
            }
            m_items.Add(item);
        }
        for (int i = 0; i < m_items.Count; i++)
        {
            bool shown = i < itemDatas.Count;
            m_items[i].gameObject.SetActive(shown);
            if (shown)
            {
                m_items[i].UpdateData(itemDatas[i]);
            }
        }
    }
}
