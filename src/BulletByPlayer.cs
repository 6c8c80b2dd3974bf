/*
 * Standard player projectile. It moves at speed 4 along its spawn direction, hurts objects tagged
 * Enemy, and is removed on hitting an Enemy or a Wall or after two seconds.
 */
using UnityEngine;

public class BulletByPlayer : Bullet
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
        gameObject.layer = 9;
        force = 4.0f;
        rb = GetComponent<Rigidbody2D>();
        // transform.right is the muzzle's facing, so a muzzle rotated 90 degrees sends the bullet
        // straight up at 4 units per second.
        rb.velocity = transform.right * force;
        timer = 2.0f;
        transform.localScale = new Vector3(2.0f, 2.0f, 0.0f);

    }
    public override void SetDamage(float damage)
    {
        this.damage = damage;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            // Expects the Enemy-tagged collider to carry a Character component on the same object.
            collision.GetComponent<Character>().TakeDamage(damage);
            Destroy(gameObject);
        }
        if (collision.gameObject.CompareTag("Wall"))
        {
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
