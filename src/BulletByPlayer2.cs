/*
 * Heavy player projectile that Gun fires in the calm status. It is faster at 20 units per second
 * and drawn larger, it hurts Enemy-tagged objects, and it expires after two seconds.
 */
using UnityEngine;

public class BulletByPlayer2 : Bullet
{
    public float force;
    public Rigidbody2D rb;
    public float timer;//bullet exist time
    public float damage;//bullet damage

    public void Start()
    {

    }

    void Awake()
    {
        gameObject.layer = 6;
        force = 20.0f;
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = transform.right * force;
        timer = 2.0f;
        transform.localScale = new Vector3(4.0f, 4.0f, 0.0f);
    }

    public override void SetDamage(float damage)
    {
        // Stores ten times the shooter's damage, so a player damage of 5 is kept as 50.
        this.damage = damage * 10.0f;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // There is no Wall check here, so walls do not remove this bullet; only hitting an Enemy
        // or the timer does.
        if (collision.CompareTag("Enemy"))
        {
            collision.GetComponent<Character>().TakeDamage(damage * 10.0f);
            Destroy(gameObject);
        }
    }
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            Destroy(gameObject);
        }

    }
}
