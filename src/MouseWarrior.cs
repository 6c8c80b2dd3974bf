/*
 * Melee enemy with 50 health, a 50 shield and 15 contact damage, dealt through Enemy's trigger
 * check. Start also fetches the player's FSM parameters and sets a chase speed of 1.5. A broken
 * shield stops its chase and halves its damage. Once the shield is back, damage returns to 15 and
 * the chase speed becomes 1 rather than the first 1.5.
 */
using Pathfinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
public class MouseWarrior : Enemy
{
    public PlayerParameter parameter;
    public bool IsWalk = false;
    public int Rotation;


    protected override void Start()
    {

        maxShield = 50;
        
        maxHealth = 50;
        
        currentHealth = maxHealth;
        currentSheild = maxShield;
        // At this rate, Enemy.RecoverShield refills a broken 50 point shield after five seconds.
        shieldRecoverRate = 10;
        base.Start();
        type = EnemyType.MouseWarrior;
      
        damage = 15;
        parameter = GameObject.Find("Player").GetComponent<FSM>().parameter;
        transform.localScale = new Vector3(2, 2, 0.0f);
        // aiMove is assigned in base.Start, so this call must stay after it.
        aiMove.SetChaseSpeed(1.5f);
    }

    protected override IEnumerator InvulnerableCoroutine()
    {
        return base.InvulnerableCoroutine();
    }
    protected override void Update()
    {
        base.Update();
    }
    protected override void OnTriggerStay2D(Collider2D collision)
    {
        base.OnTriggerStay2D(collision);
    }

    protected override void OnshieldBroken()
    {
        aiMove.SetChaseSpeed(0);
        damage = 7.5f;
        enemyController.SetInterval(100);
    }
    protected override void RecoverShield()
    {
        base.RecoverShield();
        if (!shieldBroken)
        {
            aiMove.SetChaseSpeed(1f);
            damage = 15;
            enemyController.SetInterval(1f);
        }
    }
}
