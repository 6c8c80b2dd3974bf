/*
 * Holds item counts and shows one UI icon per held item type. AddItem and DeleteItem change a
 * count and then call UpdateInventory, which destroys every child and builds one Image per
 * dictionary entry, using ItemManager.itemList for sprite name and size. Normal bullets reload:
 * using the last one starts a 1.5 second loadingTimer, and CheckItem restores 12 once it has run
 * out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家拥有的物品栏
/// </summary>
public class Inventory : MonoBehaviour
{
    public Dictionary<ItemType, int> items;
    public float loadingTimer;

    // Start is called before the first frame update
    void Start()
    {
        items = new Dictionary<ItemType, int>();
        items.Add(ItemType.normalBullet, 12);
    }

    // Update is called once per frame
    void Update()
    {
        loadingTimer -= Time.deltaTime;
    }

    public void AddItem(ItemType type)
    {
        if (items.ContainsKey(type))
        {
            items[type] += 1;
        }
        else
        {
            items.Add(type, 1);
        }
        UpdateInventory();
    }

    public bool CheckItem(ItemType type)
    {
        if (items.ContainsKey(type))
        {
            return true;
        }
        else if (type == ItemType.normalBullet && loadingTimer < 0)
        {
            // Trace: after the twelfth DeleteItem the key is gone and the timer is 1.5, so
            // CheckItem returns false until Update has counted below zero, then refills 12.
            items.Add(ItemType.normalBullet, 12);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void DeleteItem(ItemType type)
    {
        if (items.ContainsKey(type))
        {
            items[type] -= 1;
        }

        // A count reaching zero removes the key, so ContainsKey in CheckItem means at least one is
        // held.
        if (items[type] <= 0)
        {
            if (type == ItemType.normalBullet)
            {
                loadingTimer = 1.5f;
            }
            items.Remove(type);
        }
        UpdateInventory();
    }

    public void UpdateInventory()
    {
        // 删除所有的子对象再重新创建
        foreach (Transform child in transform)
        {
            // Destroy takes effect at the end of the frame, so the old icons stay in the hierarchy
            // until then.
            Destroy(child.gameObject);
        }

        foreach (var item in items)
        {
            // 背包里逐渐添加
            Sprite itemSprite = Resources.Load<Sprite>("Sprite/" + ItemManager.itemList[item.Key].Item1);
            GameObject newItem = new GameObject(ItemManager.itemList[item.Key].Item1);
            newItem.AddComponent<Image>().sprite = itemSprite;
            // Width and height come from the tuple's second and third items, 50 by 50 for every
            // listed type.
            newItem.GetComponent<RectTransform>().sizeDelta = new Vector2(ItemManager.itemList[item.Key].Item2, ItemManager.itemList[item.Key].Item3);

            newItem.transform.SetParent(transform);
        }
    }

}
