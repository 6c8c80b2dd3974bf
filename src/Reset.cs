/*
 * Clears the FSM's IsAttack flag when the Animator leaves the state this behaviour is attached to.
 */
using UnityEngine;

public class Reset : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<FSM>().parameter.IsAttack = false;
    }
}
