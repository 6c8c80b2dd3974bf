/*
 * Enemy subtype whose Start sets only the invulnerability values. It replaces Enemy's Start
 * entirely, since base.Start is not called.
 */
using UnityEngine;

public class Tantacle : Enemy
{
    public bool isAlive = false;
    public bool isAttack = false;
    [SerializeField]
    private float attackDistance;

    protected override void Start()
    {
        invulnerableDuration = 0.1f;
        invulnerable = false;
    }

}
