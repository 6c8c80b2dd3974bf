/// <summary>
/// 物品类型
/// </summary>
public enum ItemType
{
    /// <summary>
    /// Keys for ItemManager.itemList and the Inventory counts.
    /// </summary>
    healthPotion,
    energyPotion,
    normalBullet,
    heavyBullet,
    Weapon,
    count
}
