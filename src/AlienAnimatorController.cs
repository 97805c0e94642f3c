/*
 * Passes the given state to the animator's Playing bool.
 */
using UnityEngine;

public class AlienAnimatorController : MonoBehaviour
{
    public Animator alienAnimator;

    public void SetAnimationState(bool state)
    {
        alienAnimator.SetBool("Playing", state);
    }
}
