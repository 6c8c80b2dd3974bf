/*
 * Fires aimed bullets at the object named Player on a cooldown. Start loads the BulletByEnemy1
 * prefab from Resources and finds the child named EnemyMuzzle. Update counts the cooldown down
 * every frame. Enemy calls Attack, which for shooters goes to Fire. Fire turns the muzzle toward
 * the player, spawns a bullet there and passes this object's Character damage to it.
 */
using Pathfinding;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    [SerializeField]
    private Transform enemyMuzzleTransform;

    [SerializeField]
    public Transform playerTransform;
    [SerializeField]
    private float AttackForwardDelay;

    [SerializeField]
    private GameObject bulletPrefab;

    [SerializeField]
    private GameObject bullet;

    [SerializeField]
    private float interval;
    [SerializeField]
    private float timer;

    private void Start()
    {
        playerTransform = GameObject.Find("Player").transform;
        bulletPrefab = Resources.Load<GameObject>("Prefabs/BulletByEnemy1");
        enemyMuzzleTransform = transform.Find("EnemyMuzzle");
        // Starting at zero lets the first Fire succeed at once.
        timer = 0;
        interval = 0.5f;
    }
    private void Update()
    {
        // Keeps falling below zero between shots; Fire only checks for zero or less, so how far
        // negative it goes does not matter.
        timer -= Time.deltaTime;

    }

    public void Aim()
    {
        Vector3 direction = playerTransform.position - transform.position;
        // Atan2 gives the angle from the positive x axis: a player directly above gives 90
        // degrees, and one directly to the left gives 180.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        enemyMuzzleTransform.rotation = Quaternion.Euler(0, 0, angle);
    }

    public bool Attack(EnemyType type)
    {
        switch (type)
        {
            // Warriors fire nothing here and report true, which keeps them moving in Enemy.Update.
            case EnemyType.MouseWarrior:
                return true;
            case EnemyType.MouseShooter:
                if (Fire() == true)
                {
                    return true;
                }
                return false;
            // Other types report false, which stops their movement once they reach the
            // destination.
            default: return false;
        }
    }
    public bool Fire()
    {
        Aim();
        if (timer <= 0)
        {
            bullet = Instantiate(bulletPrefab, enemyMuzzleTransform.position, enemyMuzzleTransform.rotation);
            // With an interval of 0.5, the next shot comes no sooner than half a second later.
            timer = interval;
            bullet.GetComponent<BulletByEnemy1>().SetDamage(GetComponent<Character>().damage);
            return true;
        }
        return false;
    }

    public void SetInterval(float interval)
    {
        this.interval = interval;
        // Resets the cooldown to the full new interval, so a change also delays the next shot:
        // SetInterval(3) makes the shooter wait three seconds.
        timer = this.interval;
    }
}
