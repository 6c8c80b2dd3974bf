using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour yet.
/// </summary>
public class InventorySelector : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
