/*
 * Holds a static lookup from item type to sprite name, icon width and icon height, filled in
 * Start; Inventory reads it when building icons, so it has to be filled first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    // Item名称，宽度，高度
    public static Dictionary<ItemType, System.Tuple<string, int, int>> itemList;

    // Start is called before the first frame update
    void Start()
    {
        itemList = new Dictionary<ItemType, System.Tuple<string, int, int>>{
            { ItemType.healthPotion, System.Tuple.Create("healthPotion", 50, 50)},
            { ItemType.energyPotion, System.Tuple.Create("energyPotion", 50, 50)},
            { ItemType.heavyBullet, System.Tuple.Create("heavyBullet", 50, 50)},
            { ItemType.normalBullet, System.Tuple.Create("normalBullet", 50, 50)}
        };
    }
}
