using System.Collections.Generic;
using UnityEngine;

public class Level : MonoBehaviour
{
    public static Dictionary<int, int[]> enemyList;
    // Start is called before the first frame update
    void Start()
    {
        enemyList = new Dictionary<int, int[]>();
        // Key is the wave number; each array gives counts per prefab in EnemySpawner order,
        // warriors then shooters.
        enemyList.Add(1, new int[] { 5, 0 });
        enemyList.Add(2, new int[] { 7, 3 });
    }
}
