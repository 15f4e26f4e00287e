/*
 * An animator state behaviour whose state-enter hook does nothing.
 */
using UnityEngine;

public class StopJump : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
