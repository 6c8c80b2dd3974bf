/*
 * Moves a pathfinding enemy between chasing the object tagged Player and holding its own spot,
 * deciding on distance every physics step. Awake caches the AIPath and AIDestinationSetter on the
 * same object, plus the player transform. FixedUpdate then picks the destination and the matching
 * speed. The enemy subclasses change the chase speed through SetChaseSpeed when their shield
 * breaks or recovers.
 */
using UnityEngine;
using UnityEngine.Events;
using Pathfinding;

public class AiMove : MonoBehaviour
{
    [SerializeField]
    private LayerMask obstacleLayer;
    [Header("AI Configuration")]
    [SerializeField]
    private float patrolSpeed = 2f;
    [SerializeField]
    private float chaseSpeed = 0.2f;
    [SerializeField]
    private float detectionRange = 2f;
    [SerializeField]
    private bool isMoving = true;
    private AIPath aiPath;
    private AIDestinationSetter destinationSetter;
    private Transform player;
    private Vector3 originalPosition;
    private bool isChasingPlayer = false;
    void Awake()
    {
        aiPath = GetComponent<AIPath>();
        destinationSetter = GetComponent<AIDestinationSetter>();

        // Needs an object tagged Player to exist when Awake runs, because .transform is read
        // straight from the search result.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        originalPosition = transform.position;

        if (aiPath == null || destinationSetter == null)
        {
            Debug.LogError("AIPath or AIDestinationSetter component is missing on the enemy GameObject.");
        }
    }
    void FixedUpdate()
    {
        // Distance is measured in the XY plane, and a player exactly at detectionRange is still
        // chased. With the default range of 2, a player 1.9 units away is chased and one 2.1 away
        // is not.
        if (Vector2.Distance(transform.position, player.position) <= detectionRange)
        {

            isChasingPlayer = true;
            SetChaseDestination();
        }

        else
        {

            isChasingPlayer = false;
            SetPatrolDestination();
        }

        aiPath.maxSpeed = isChasingPlayer ? chaseSpeed : patrolSpeed;

        // Rotation is reset every step, so the object stays upright whatever way the pathfinder
        // turns it.
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    private void SetPatrolDestination()
    {
        // Targeting its own transform makes the current spot the goal, so the enemy stays where it
        // is rather than following a route.
        destinationSetter.target = transform;
    }

    private void SetChaseDestination()
    {
        destinationSetter.target = player;
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        // Tests whether the other collider's layer is in the mask. For layer 6 the shifted bit is
        // 64, and the AND is nonzero only if that bit is set in obstacleLayer.
        if ((obstacleLayer & (1 << other.gameObject.layer)) != 0)
        {

            isChasingPlayer = false;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
    }

    public void SetChaseSpeed(float speed)
    {
        chaseSpeed = speed;
    }
}
