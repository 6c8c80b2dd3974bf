/*
 * Handles item pickups. PickupItem adds a recognised item to the Inventory found by name, counts
 * potions separately, and reports whether the pickup was taken. OnGUI draws the potion count on
 * screen.
 */
using UnityEngine;

public class PropManager : MonoBehaviour
{
    public int potionCount = 0;
    public int weaponCount = 0;
    public Inventory inventory;

    void Start()
    {
        inventory = GameObject.Find("Inventory").GetComponent<Inventory>();
    }

    public bool PickupItem(ItemType type)
    {
        // Types missing from ItemManager's list are refused with false. So are listed types with
        // no case below.
        if (ItemManager.itemList.ContainsKey(type))
        {
            switch (type)
            {
                case ItemType.healthPotion:
                    PickUpPotion();
                    inventory.AddItem(ItemType.healthPotion);
                    return true;
                case ItemType.energyPotion:
                    PickUpPotion();
                    inventory.AddItem(ItemType.energyPotion);
                    return true;
                case ItemType.heavyBullet:
                    inventory.AddItem(ItemType.heavyBullet);
                    return true;
                default: return false;
            }
        }
        return false;
    }

    void PickUpPotion()
    {

        // Counts health and energy potions together, while the inventory records each by its own
        // type.
        potionCount++;
    }



    void OnGUI()
    {

        GUI.Label(new Rect(20, 20, 500, 500), "POtion NUm" + potionCount.ToString());

    }


}
