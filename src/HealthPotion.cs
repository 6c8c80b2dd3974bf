using UnityEngine;

/// <summary>
/// Sets the PickUp on the same object to the health potion type at start.
/// </summary>
public class HealthPotion : MonoBehaviour
{
    [SerializeField] private ItemType type;
    public PickUp item;
    // Start is called before the first frame update
    void Start()
    {
        type = ItemType.healthPotion;
        item = GetComponent<PickUp>();
        item.type = type;
    }

    public ItemType GetItemType()
    {
        return type;
    }
}
