using UnityEngine;

/// <summary>
/// Sets the PickUp on the same object to the energy potion type at start.
/// </summary>
public class EnergyPotion : MonoBehaviour
{
    [SerializeField] private ItemType type;
    public PickUp item;

    // Start is called before the first frame update
    void Start()
    {
        type = ItemType.energyPotion;
        item = GetComponent<PickUp>();
        item.type = type;
    }

    public ItemType GetItemType()
    {
        return type;
    }
}
