using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the player and the enemies: health, a shield that takes damage first, and a short
/// invulnerability after each hit.
/// </summary>
public class Character : MonoBehaviour
{
    public float currentHealth;
    public float maxHealth;
    public float currentSheild;
    public float maxShield;
    public bool shieldBroken;
    public float damage;

    protected float hiddenSheild;
    protected float shieldRecoverRate;
    protected bool invulnerable;
    protected float invulnerableDuration;
    protected Animator animator;

    /// <summary>
    /// The shield takes the damage first; once used up it is broken and the rest goes to health.
    /// A character with no health left is destroyed.
    /// </summary>
    public void TakeDamage(float damage)
    {
        if (invulnerable)
            return;
        if (!shieldBroken)
        {
            currentSheild -= damage;
            damage = 0;
            if (currentSheild <= 0)
            {
                damage = -currentSheild;
                currentSheild = 0;
                shieldBroken = true;
            }
        }
        currentHealth -= damage;
        if (currentHealth <= 0)
        {
            Destroy(gameObject);
            return;
        }
        StartCoroutine(InvulnerableCoroutine());
    }

    protected virtual IEnumerator InvulnerableCoroutine()
    {
        invulnerable = true;
        yield return new WaitForSeconds(invulnerableDuration);
        invulnerable = false;
    }

    protected virtual void RecoverShield()
    {
    }

    protected virtual void OnshieldBroken()
    {
    }
}
