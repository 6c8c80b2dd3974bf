/*
 * Player character that each frame keeps its view field and muzzle on its own position, aims both
 * toward the mouse, keeps itself unrotated and refills its shield. Aim measures the mouse against
 * the screen centre. That matches the player's direction only while the camera keeps the player
 * centred.
 */
using UnityEngine;

public class Player : Character
{
    
    public ViewField viewField;
    

    public Transform MuzzleTransform;

    public float shieldRecoverTimer;

    void Start()
    {
        viewField = GameObject.Find("ViewField").GetComponent<ViewField>();
        MuzzleTransform = GameObject.Find("Muzzle").transform;
        GetComponent<Rigidbody2D>().drag = 10.0f;
        invulnerable = false;
        invulnerableDuration = 1;
        maxShield = 50;
        maxHealth = 50;
        damage = 5f;
        currentHealth = maxHealth;
        currentSheild = maxShield;
        shieldRecoverRate = 2;
    }

    void Update()
    {
        viewField.SetOrigin(transform.position);
        // The muzzle is moved onto the player every frame, so Gun spawns bullets from the player's
        // position.
        MuzzleTransform.position = transform.position;
        Aim();
        transform.eulerAngles = Vector3.zero;
        RecoverShield();
    }

    void Aim()
    {
        Vector3 mousePosition = Input.mousePosition;
        Vector3 screenCenter = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

        // A mouse at the middle of the right screen edge gives direction (1,0) and angle 0, and
        // one at the top centre gives 90.
        Vector3 mouseDirection = (mousePosition - screenCenter).normalized;
        float angle = Mathf.Atan2(mouseDirection.y, mouseDirection.x) * Mathf.Rad2Deg;
        viewField.SetAimDirection(angle);
        MuzzleTransform.rotation = Quaternion.Euler(0, 0, angle);
    }

    protected override void RecoverShield()
    {


        // Slow refill, only while shieldRecoverTimer is negative and the shield is below half. At
        // rate 2, a shield at 10 of 50 climbs to 25 in 7.5 seconds and stops there.
        if (shieldRecoverTimer < 0 && currentSheild < maxShield / 2)
        {
            currentSheild += shieldRecoverRate * Time.deltaTime;
            shieldBroken = false;
        }
        if (hiddenSheild >= maxShield)
        {
            currentSheild = maxShield;
            shieldBroken = false;
            hiddenSheild = 0;
        }
    }
}
