/*
 * Running state of the player's FSM, which reads input and writes the shared PlayerParameter on
 * each update. It turns the Horizontal and Vertical axes into velocity. It feeds the Animator the
 * walk flag, a four-way facing taken from the mouse, and the attack flag, and handles the
 * right-click melee strike. The audio controller is looked up in OnEnter, so that must run before
 * OnUpdate.
 */
using Cinemachine;
using UnityEngine;

public class PlayerRunning : IState
{
    public FSM manager;
    public PlayerParameter parameter;

    float moveX;
    float moveY;

    private AudioController audioController;

    public PlayerRunning(FSM manager)
    {
        this.manager = manager;
        parameter = manager.parameter;
    }
    public void OnEnter()
    {
        audioController = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioController>();
    }
    public void OnUpdate()
    {
        parameter.moveDirection = new Vector2(0f, 0f);
        moveX = Input.GetAxisRaw("Horizontal");
        moveY = Input.GetAxisRaw("Vertical");
        // Normalizing keeps diagonal speed equal to straight speed: raw (1,1) becomes about
        // (0.71,0.71), so the speed stays parameter.speed.
        parameter.moveDirection = new Vector2(moveX, moveY).normalized;
        parameter.rb.velocity = parameter.moveDirection * parameter.speed;
        parameter.animator.SetFloat("Horizontal", Input.GetAxisRaw("Horizontal"));
        parameter.animator.SetFloat("Vertical", Input.GetAxisRaw("Vertical"));
        if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
        {
            parameter.Iswalk = true;
            audioController.PlaySfx(audioController.PlayerMove);
        }
        else
            parameter.Iswalk = false;
        parameter.animator.SetBool("IsWalk", parameter.Iswalk);
        parameter.mousePosition = Input.mousePosition;
        parameter.screenCenter = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Vector3 mouseDirection = (parameter.mousePosition - parameter.screenCenter).normalized;
        float angle = Mathf.Atan2(mouseDirection.y, mouseDirection.x) * Mathf.Rad2Deg;
        
        // Sorts the aim angle into four sectors: right is 1, down 2, up 3 and left 4. For example,
        // 30 degrees gives 1 and 150 gives 4.
        if (angle > -45 && angle <= 45)
            parameter.Rotation = 1;
        else if (angle > -135 && angle <= -45)
            parameter.Rotation = 2;
        else if (angle > 45 && angle <= 135)
            parameter.Rotation = 3;
        else
            parameter.Rotation = 4;
        parameter.animator.SetInteger("Rotation", parameter.Rotation);
        // Strikes once, on the frame of the press, and only when the melee cooldown has gone below
        // zero.
        if (Input.GetMouseButtonDown(1) && parameter.meleeAttackTimer < 0)
        {
            parameter.IsAttack = true;
            MeleeAttack();
        }
        // IsAttack is cleared by Reset's OnStateExit, so the flag stays set until the animator
        // leaves that state.
        parameter.animator.SetBool("IsAttack", parameter.IsAttack);

    }
    private void MeleeAttack()
    {
        // Collects every collider on the enemy layer within meleeAttackRange of the player.
        Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(parameter.playerTransform.position, parameter.meleeAttackRange, parameter.enemyLayer);
        // The first pass prefers an enemy whose shield is broken. That kill teleports the player
        // and shows the flash, but it does not start the cooldown or grant shield, so another
        // strike can follow at once.
        foreach (Collider2D collider in hitEnemies)
        {
            Character character = collider.GetComponent<Character>();
            if (character != null && character.shieldBroken)
            {
                // 9999 is far above the health and shield values set for the enemy types shown.
                character.TakeDamage(9999);
                parameter.playerTransform.position = collider.transform.position;
                parameter.player.TakeDamage(0);
                Effect.GenerateEffect("Flash", parameter.playerTransform.position);
                return;
            }

        }
        // Otherwise the first collider with a Character is struck. This path starts the cooldown,
        // adds 25 shield and plays the melee sound.
        foreach(Collider2D collider in hitEnemies){
            Character character = collider.GetComponent<Character>();
            if (character != null)
            {
                character.TakeDamage(9999);
                parameter.playerTransform.position = collider.transform.position;
                parameter.player.TakeDamage(0);
                parameter.meleeAttackTimer = parameter.meleeAttackCD;
                Effect.GenerateEffect("Flash", parameter.playerTransform.position);
                parameter.player.currentSheild += 25;
                audioController.PlaySfx(audioController.PlayerMeleeAttack);
                return;
            }

        }
    }
    public void OnExit()
    {

    }

}
