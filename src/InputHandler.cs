/*
 * Static per-frame handler for player hotkeys, working on the shared PlayerParameter. F switches
 * to the calm status when heavy bullets are held, V drinks a health potion, and Escape quits the
 * application.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour
{
    [SerializeField]
    private float statusRemainTime;
    [SerializeField]
    private float statusTimer;
    public static void PlayerInputHandler(PlayerParameter parameter)
    {
        //CalmStatus:the status switch between normal and calm status
        if (Input.GetKeyDown(KeyCode.F) && parameter.inventory.CheckItem(ItemType.heavyBullet))
        {
            parameter.playerStatus = PlayerStatus.calm;
        }

        // Drops back to normal as soon as the heavy bullets run out, whatever key was pressed, so
        // the calm status never lasts without that ammo.
        if (parameter.playerStatus == PlayerStatus.calm && !parameter.inventory.CheckItem(ItemType.heavyBullet))
        {
            parameter.playerStatus = PlayerStatus.normal;
        }

        if (Input.GetKeyDown(KeyCode.V) && parameter.inventory.CheckItem(ItemType.healthPotion))
        {
            // Heals 10 and clamps to the maximum: at 45 of 50 the result is 50, and the potion is
            // still used up.
            parameter.player.currentHealth += 10;
            if (parameter.player.currentHealth > parameter.player.maxHealth)
                parameter.player.currentHealth = parameter.player.maxHealth;
            parameter.inventory.DeleteItem(ItemType.healthPotion);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
