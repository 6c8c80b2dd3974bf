/*
 * Destroys its object when a collider tagged PlayerBullet enters its trigger. Before that it
 * spawns one randomly chosen drop at the spawn point, if any drops are set.
 */
using UnityEngine;

public class EnemyDeath : MonoBehaviour
{
    public GameObject[] dropItems;
    public Transform dropSpawnPoint;

    //when collide with player's bullet ,then die
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("PlayerBullet"))
        {
            Die();
        }

    }

    void Die()
    {
        if (dropItems.Length != 0)
        {
            // The integer form of Random.Range excludes the upper bound, so with three items the
            // index is 0, 1 or 2.
            GameObject dropObject = dropItems[Random.Range(0, dropItems.Length)];
            Instantiate(dropObject, dropSpawnPoint.position, dropSpawnPoint.rotation);
        }
        //Destroy enemy game object
        Destroy(gameObject);
    }


}
