/*
 * Shared enemy behaviour on top of Character. Start caches the pathfinder, AiMove and
 * EnemyController on the same object. Update lets the enemy move only while it is not
 * invulnerable, and once it reaches its destination it hands off to EnemyController.Attack. While
 * the shield is broken, the subclass hook OnshieldBroken and the shield refill run each frame in
 * place of that logic.
 */
using Pathfinding;
using UnityEngine;
using UnityEngine.UIElements;
public class Enemy : Character
{
    public AIPath aIpath;

    [SerializeField]
    protected AiMove aiMove;
    public EnemyController enemyController;

    [SerializeField]
    protected EnemyType type;
    /// <summary>
    /// Subclasses set their stats before calling this and set their type after it.
    /// </summary>
    protected virtual void Start()
    {
        invulnerableDuration = 0.1f;
        invulnerable = false;
        aIpath = GetComponent<AIPath>();
        aiMove = GetComponent<AiMove>();
        enemyController = GetComponent<EnemyController>();
    }

    protected virtual void Update()
    {
        // While the shield is broken the rest of Update is skipped, so canMove keeps its last
        // value and no attack is made.
        if (shieldBroken)
        {
            OnshieldBroken();
            RecoverShield();
            return;
        }
        if (invulnerable)
        {
            aIpath.canMove = false;
        }
        else
            aIpath.canMove = true;
        //attack
        if (aIpath.reachedDestination)
        {
            // A warrior always gets true and keeps moving. For a shooter, canMove stays true only
            // on frames when a bullet is actually fired.
            bool Iscontinue = enemyController.Attack(type);
            if (Iscontinue == false)
            {
                aIpath.canMove = false;
            }
            else
                aIpath.canMove = true;
        }
    }

    protected virtual void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Runs on every physics step while the player stays inside the trigger.
            collision.GetComponentInChildren<Character>().TakeDamage(damage);
        }
    }

    protected override void RecoverShield()
    {
        // Refill goes into a separate hidden counter, so currentSheild stays where it was until
        // the counter reaches maxShield and the shield snaps back to full. At MouseWarrior's rate
        // of 10 per second and maxShield of 50, that takes five seconds.
        hiddenSheild += shieldRecoverRate * Time.deltaTime;
        if (hiddenSheild >= maxShield)
        {
            currentSheild = maxShield;
            shieldBroken = false;
            hiddenSheild = 0;
        }
    }
}
