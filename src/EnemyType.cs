/// <summary>
/// 敌人类型
/// </summary>
public enum EnemyType
{
    /// <summary>
    /// Same order as the prefabs in EnemySpawner.enemyPrefabList.
    /// </summary>
    MouseWarrior,
    MouseShooter
}
