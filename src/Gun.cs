/*
 * Player weapon that fires while the left mouse button is held, choosing the bullet prefab and the
 * ammo by the player's status. Start builds two lookup tables keyed by PlayerStatus, and finds the
 * muzzle, the player's FSM parameters and the audio controller. Each frame Update runs the
 * cooldown, fires if it can, and restores walking speed after a pause. Each shot spends one ammo
 * item and slows the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gun : MonoBehaviour
{
    public float interval ;//attack interval
    public GameObject bulletPrefab;//bullet prefab
    public GameObject bullet; //a created bullet
    public Transform muzzlePos;//bullet initial position
    [SerializeField]
    private float timer; //timer
    private GameObject player;
    private PlayerParameter parameter;

    private static Dictionary<PlayerStatus, string> bulletNames;
    private static Dictionary<PlayerStatus, ItemType> bulletItemName;

    private AudioController audioController;


    void Start()
    {

        // Only normal and calm are mapped. Normal shoots BulletByPlayer using normalBullet items,
        // and calm shoots BulletByPlayer2 using heavyBullet items.
        bulletNames = new Dictionary<PlayerStatus, string>();
        bulletItemName = new Dictionary<PlayerStatus, ItemType>();
        interval = 0.2f;
        muzzlePos = GameObject.Find("Muzzle").transform;
        player = GameObject.Find("Player");
        parameter = GameObject.Find("Player").GetComponent<FSM>().parameter;

        bulletNames.Add(PlayerStatus.normal, "BulletByPlayer");
        bulletNames.Add(PlayerStatus.calm, "BulletByPlayer2");
        bulletItemName.Add(PlayerStatus.normal, ItemType.normalBullet);
        bulletItemName.Add(PlayerStatus.calm, ItemType.heavyBullet);
        audioController = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioController>();
    }



    void Update()
    {
        timer -= Time.deltaTime;
        Fire();
        ChangeSpeed();
    }

    private void ChangeSpeed()
    {
        // With the 0.2 interval, timer passes -2 about 2.2 seconds after the last shot, and only
        // then is the speed of 3.5 restored.
        if (timer < -2)
            parameter.speed = 3.5f;

    }
    private void Fire()
    {
        // Needs the button held, the cooldown expired and the inventory to report the current
        // status's ammo item. Holding the button fires once every 0.2 seconds.
        if (Input.GetMouseButton(0) && timer <= 0 && parameter.inventory.CheckItem(bulletItemName[parameter.playerStatus]))
        {
            // Shooting drops movement speed to 2 until ChangeSpeed restores it.
            parameter.speed = 2.0f;
            // The prefab is loaded by name on each shot, so a change of status takes effect on the
            // next bullet.
            bulletPrefab = Resources.Load<GameObject>("Prefabs/" + bulletNames[parameter.playerStatus]);
            bullet = Instantiate(bulletPrefab, muzzlePos.position, muzzlePos.rotation);
            timer = interval;
            // Bullet damage is taken from the Player component's damage at the moment of firing.
            bullet.GetComponentInChildren<Bullet>().SetDamage(player.GetComponent<Player>().damage);
            bullet.layer = LayerMask.NameToLayer("BehindMask");
            parameter.inventory.DeleteItem(bulletItemName[parameter.playerStatus]);
            audioController.PlaySfx(audioController.PlayerAttack);
        }
    }
}
