/*
 * Ranged enemy with 10 health, a 50 shield and 10 damage, which fires through EnemyController.
 * When its shield breaks it stops chasing, halves its damage and sets a 3 second interval. When
 * the shield refills it restores 10 damage, a 0.5 second interval and a chase speed of 0.5.
 */
using Pathfinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

public class MouseShooter : Enemy
{
    protected override void Start()
    {

        maxShield = 50;

        maxHealth = 10;
        
        currentHealth = maxHealth;
        currentSheild = maxShield;
        base.Start();
        type = EnemyType.MouseShooter;
       
        damage = 10;
        animator = GetComponent<Animator>();
        transform.localScale = new Vector3(2, 2, 0.0f);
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
        // Called every frame while the shield is broken, from Enemy.Update, which makes no attack
        // in that state.
        aiMove.SetChaseSpeed(0);
        damage = 5;
        enemyController.SetInterval(3f);
    }
    protected override void RecoverShield()
    {
        base.RecoverShield();
        // Holds only on the frame the refill completes, because base.RecoverShield clears
        // shieldBroken there.
        if (!shieldBroken)
        {
            aiMove.SetChaseSpeed(0.5f);
            damage = 10;
            enemyController.SetInterval(0.5f);
        }
    }
}
