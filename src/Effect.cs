/*
 * Spawns a prefab named effectName from Resources/Prefabs, unrotated, at a given position.
 */
using UnityEngine;

public class Effect: MonoBehaviour
{
    public static void GenerateEffect(string effectName, Vector3 position)
    {
        Instantiate(Resources.Load<GameObject>("Prefabs/" + effectName), position, Quaternion.identity);
    }
}
