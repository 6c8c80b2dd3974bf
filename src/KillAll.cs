using UnityEngine;

/// <summary>
/// Destroys every object tagged Enemy when KillAllEnemies is called.
/// </summary>
public class KillAll : MonoBehaviour
{
    public GameObject[] enemies;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void KillAllEnemies()
    {
        enemies = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject enemy in enemies)
        {
            Destroy(enemy);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
