/*
 * Turns distance to the player into events for listeners and never moves the object itself. Within
 * chase range it sends a normalized direction. When close enough it sends a zero vector plus an
 * attack, and otherwise it sends a zero vector.
 */
using UnityEngine;
using UnityEngine.Events;

public class Chase : Character
{
    public UnityEvent<Vector2> OnMovemenmtInput;//input enemy move direction
    public UnityEvent OnAttack;//input enemy attack

    [SerializeField]
    private Transform player;//player's position
    [SerializeField]
    private float chaseDistanse = 3.0f;//chase distance
    [SerializeField]
    private float attackDistance = 0.8f;//attack distance

    private void Update()
    {
        if (player == null) return;

        float distance = Vector2.Distance(player.position, transform.position);

        // With the defaults of 3.0 and 0.8, a player 2 units away gives a direction, 0.5 away
        // gives stop and attack, and 3 or more gives stop. The chase test is strict, but the
        // attack test includes its boundary.
        if (distance < chaseDistanse)
        {
            if (distance <= attackDistance)
            {
                OnMovemenmtInput?.Invoke(Vector2.zero);
                OnAttack?.Invoke();
            }
            else
            {
                Vector2 direction = (player.position - transform.position);

                OnMovemenmtInput?.Invoke(direction.normalized);
            }
        }
        else
        {
            OnMovemenmtInput?.Invoke(Vector2.zero);
        }
    }
}
