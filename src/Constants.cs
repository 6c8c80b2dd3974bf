/// <summary>
/// 常量表
/// </summary>
public static class Constants
{
    // 物品
    public const string TAG_POTION = "Potion";
}
