/*
 * Data shared by reference between FSM, its states, the camera and input handling; FSM.Start fills
 * the component references and starting values.
 */
using UnityEngine;

public class PlayerParameter
{
    public float speed;
    public Rigidbody2D rb;
    public Transform playerTransform;
    public Player player;
    public float interval;
    public Animator animator;
    public Vector2 moveDirection;

    public Vector3 screenCenter;
    public Vector3 mousePosition;
    public int Rotation;
    public bool Iswalk;
    public LayerMask enemyLayer;
    public float meleeAttackCD;
    /// <summary>
    /// Counts down from meleeAttackCD each frame in FSM.Update.
    /// </summary>
    public float meleeAttackTimer;
    [Header("近战攻击")]
    public float meleeAttackRange = 1.5f;
    public float meleeAttackDamage = 10f;

    public PlayerStatus playerStatus;
    public ViewField viewField;
    public Inventory inventory;

    public bool IsAttack;
}
