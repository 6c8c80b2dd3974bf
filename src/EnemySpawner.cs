/*
 * Spawns enemy waves on the Ground tilemap. Each Update first drops destroyed enemies from
 * enemyInstanceList, and once it is empty spawns the wave for the current level and advances the
 * level. Wave sizes come from Level.enemyList, whose array index is also the index into
 * enemyPrefabList, so slot 0 is MouseWarrior and slot 1 is MouseShooter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class EnemySpawner : MonoBehaviour
{
    // 游戏关卡，有房间不用判断，没有房间需要对tile进行判断
    public Tilemap tilemap;
    public static List<GameObject> enemyPrefabList;
    public List<GameObject> enemyInstanceList;
    public int numberOfEnemies;
    [SerializeField] private int level; // 当前关卡

    // Start is called before the first frame update
    void Start()
    {
        tilemap = GameObject.Find("Ground").GetComponent<Tilemap>();
        enemyPrefabList = new List<GameObject>();
        enemyPrefabList.Add(Resources.Load<GameObject>("Prefabs/MouseWarrior"));
        enemyPrefabList.Add(Resources.Load<GameObject>("Prefabs/MouseShooter"));

        level = 1;
    }

    // Update is called once per frame
    void Update()
    {
        CheckList();
        if (enemyInstanceList.Count == 0)
        {
            SpawnEnemies();
            // Incremented after spawning, so the next empty list spawns the following level's
            // wave.
            level++;
        }
    }

    /// <summary>
    /// 生成指定数量的敌人
    /// </summary>
    private void SpawnEnemies()
    {
        BoundsInt area = tilemap.cellBounds;
        // Level 1 maps to {5, 0}: five MouseWarrior and no MouseShooter; level 2 maps to {7, 3}.
        int[] enemyNumberList = Level.enemyList[level];
        for (int i = 0; i < enemyNumberList.Length; i++)
        {
            for (int j = 0; j < enemyNumberList[i]; j++)
            {
                Vector3Int spawmPointV = new Vector3Int(Random.Range(area.x, area.x + area.size.x), Random.Range(area.y, area.y + area.size.y), 0);
                // Re-rolls random cells inside cellBounds until one holds a tile, because the
                // bounds can include empty cells and enemies should stand on painted ground.
                while (tilemap.GetTile(spawmPointV) == null)
                    spawmPointV = new Vector3Int(Random.Range(area.x, area.x + area.size.x), Random.Range(area.y, area.y + area.size.y), 0);
                Vector3 spawmPointC = tilemap.GetCellCenterWorld(spawmPointV);
                GameObject newEnemy = Instantiate(enemyPrefabList[i], spawmPointC, Quaternion.identity);
                enemyInstanceList.Add(newEnemy);
            }
        }
    }

    private void CheckList()
    {
        List<GameObject> removeList = new List<GameObject>();

        foreach (var obj in enemyInstanceList)
        {
            // Unity's overloaded == reports destroyed objects as null, so enemies destroyed
            // elsewhere are caught here; removal goes through a second list because foreach
            // forbids changing the list it enumerates.
            if (obj == null)
            {
                removeList.Add(obj);
            }
        }

        if (removeList.Count > 0)
        {
            foreach (var obj in removeList)
            {
                enemyInstanceList.Remove(obj);
            }
        }
    }
}
