/*
 * Enemy projectile that flies straight along its spawn facing, hurts a Player it touches, and is
 * removed on hitting a Wall or after two seconds.
 */
using UnityEngine;
public class BulletByEnemy1 : Bullet
{
    public float force;
    public Rigidbody2D rb;
    public float timer;
    public float damage;

    public void Start()
    {

    }

    void Awake()
    {
        force = 3.5f;
        
        gameObject.layer = 8;
        rb = GetComponent<Rigidbody2D>();
        // Velocity is set once from the spawn rotation, so the bullet must be instantiated already
        // facing its target, as EnemyController.Fire does.
        rb.velocity = transform.right * force;
        timer = 2.0f;
        transform.localScale = new Vector3(4.0f, 4.0f, 0.0f);

    }
    public override void SetDamage(float damage)
    {
        this.damage = damage;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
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
        // Counts down 2 seconds of frame time, and the bullet is destroyed on the first frame the
        // timer reaches zero or below.
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            Destroy(gameObject);
        }

    }
}
