/*
 * Drives a menu figure's Animator from the animationState field in every LateUpdate. It also pins
 * the figure to idlePos, or to downPos in the Down state. Each state sets its own Animator
 * parameter while the other branches clear theirs, so at most one of attack, moving and jumping is
 * active at a time.
 */
using UnityEngine;

public class UIAnimation : MonoBehaviour
{
    [SerializeField]
    private string m_MovingKey = "Moving";

    [SerializeField]
    private string m_JumpingKey = "Jumping";

    [SerializeField]
    private string m_SpeedYKey = "SpeedY";

    [SerializeField]
    private string m_AttackingKey = "AttackID";
    private Animator m_Ani;
    private Animator Ani
    {
        get
        {
            return m_Ani ?? (m_Ani = GetComponent<Animator>());
        }
    }

    public Transform idlePos;
    public Transform downPos;

    public EUIAnimationState animationState;

    void Start()
    {

    }
    void LateUpdate()
    {
        // Idle only sets the position; it has no parameter of its own, so all three parameters end
        // up cleared.
        if (animationState == EUIAnimationState.Idle)
        {
            transform.position = idlePos.position;
        }
        if (animationState == EUIAnimationState.Down)
        {
            // The down pose is shown by setting the attack float to 1.
            Ani.SetFloat(m_AttackingKey, 1);
            transform.position = downPos.position;
        }
        else
        {
            Ani.SetFloat(m_AttackingKey, 0);
        }
        if (animationState == EUIAnimationState.Move)
        {
            Ani.SetBool(m_MovingKey, true);
            transform.position = idlePos.position;
        }
        else
        {
            Ani.SetBool(m_MovingKey, false);
        }
        if (animationState == EUIAnimationState.Jump)
        {
            Ani.SetBool(m_JumpingKey, true);
            transform.position = idlePos.position;
        }
        else
        {
            Ani.SetBool(m_JumpingKey, false);
        }
    }
}
