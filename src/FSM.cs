/*
 * Drives the player as a state machine and fills the shared PlayerParameter that the states, the
 * camera and input handling read. Start wires components and scene objects into parameter, sets
 * starting values, registers the Running state and enters it. Each Update runs the current state,
 * counts down the melee and shield timers, reshapes the view field from playerStatus and passes
 * parameter to InputHandler.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class FSM : MonoBehaviour
{
    public enum StateType
    {
        Appearing,
        Idle,
        Running,
        Shooting,
        Attacking,
        TakingDamage,
        Died
    }
    public Dictionary<StateType, IState> states = new Dictionary<StateType, IState>();
    public PlayerParameter parameter = new PlayerParameter();
    public Animator animator;

    public IState currentState = null;

    // Start is called before the first frame update
    void Start()
    {
        parameter.rb = GetComponent<Rigidbody2D>();
        parameter.playerTransform = GetComponent<Transform>();
        parameter.animator = GetComponent<Animator>();
        parameter.player = GetComponent<Player>();

        parameter.enemyLayer = LayerMask.GetMask("BehindMask");

        parameter.animator.SetBool("IsAlive", true);

        parameter.meleeAttackCD = 10f;
        // The timer starts full at 10 seconds and counts down in Update.
        parameter.meleeAttackTimer = parameter.meleeAttackCD;

        parameter.viewField = GameObject.Find("ViewField").GetComponent<ViewField>();
        parameter.playerStatus = PlayerStatus.normal;

        parameter.inventory = GameObject.Find("Inventory").GetComponent<Inventory>();

        parameter.speed = 2f;

        // 初始化
        states.Add(StateType.Running, new PlayerRunning(this));
        // This must follow the Add, since states[type] throws KeyNotFoundException for an
        // unregistered type.
        TransState(StateType.Running);
    }


    // Update is called once per frame
    void Update()
    {
        // currentState is null until Start has run TransState.
        currentState.OnUpdate();
        parameter.meleeAttackTimer -= Time.deltaTime;
        parameter.viewField.ChangeFOV(parameter.playerStatus);

        InputHandler.PlayerInputHandler(parameter);

        parameter.player.shieldRecoverTimer -= Time.deltaTime;
    }

    private void TransState(StateType type)
    {
        // Null only on the first transition, when there is no state to exit.
        if (currentState != null)
        {
            currentState.OnExit();
        }
        currentState = states[type];
        currentState.OnEnter();
    }
}
