using UnityEngine;

/// <summary>
/// Sets the PickUp on the same object to the heavy bullet type at start.
/// </summary>
public class HeavyBullet : MonoBehaviour
{

    [SerializeField] private ItemType type;
    public PickUp item;

    // Start is called before the first frame update
    void Start()
    {
        type = ItemType.heavyBullet;
        item = GetComponent<PickUp>();
        item.type = type;
    }

    public ItemType GetItemType()
    {
        return type;
    }
}
