/*
 * Lets an item be collected with E: on the press, every collider within 0.2 units is checked for a
 * PropManager, and when its PickupItem accepts this item's type, the item object is destroyed.
 */
using UnityEngine;

public class PickUp : MonoBehaviour
{
    public ItemType type;


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            TryPickUp();
        }
    }

    private void TryPickUp()
    {
        Collider2D[] collider2s = Physics2D.OverlapCircleAll(transform.position, 0.2f);
        foreach(var c in collider2s)
        {
            PropManager manager = c.GetComponent<PropManager>();
            if(manager && manager.PickupItem(type))
            {
                RemoveItem();
            }
        }
    }

    private void RemoveItem()
    {
        Destroy(gameObject);
    }
}
