/*
 * Feeds a character's Animator every frame from the UnitMovement found on this object or a parent,
 * and spawns a death particle effect on Kill. The moving flag follows aim speed. The jumping flag
 * needs the unit to be airborne and moving noticeably up or down. For non-NPC units, the attack
 * float follows the game result.
 */
using UnityEngine;


[DisallowMultipleComponent]
[RequireComponent(typeof(Animator))]
public class UnitAnimation : MonoBehaviour
{
    [SerializeField]
    private string m_MovingKey = "Moving";

    [SerializeField]
    private string m_JumpingKey = "Jumping";

    [SerializeField]
    private string m_SpeedYKey = "SpeedY";

    [SerializeField]
    private string m_AttackingKey = "AttackID";

    [SerializeField]
    private Transform m_DiedParticlePrefab;

    private Animator m_Ani;
    private Animator Ani
    {
        get
        {
            return m_Ani ?? (m_Ani = GetComponent<Animator>());
        }
    }

    private UnitMovement m_Movement;
    private UnitMovement Movement
    {
        get
        {
            return m_Movement ?? (m_Movement = GetComponentInParent<UnitMovement>());
        }
    }
    void Update()
    {
        // Any aim speed above 0.01 in either direction counts as moving.
        Ani.SetBool(m_MovingKey, Mathf.Abs(Movement.AimSpeed) > 0.01f);
        // Being off the ground is not enough: vertical speed must exceed 0.1 in either direction.
        // For example, with SpeedY at 0.05 near the top of a jump, the jumping flag is false.
        Ani.SetBool(m_JumpingKey, !Movement.IsGrounded && Mathf.Abs(Movement.SpeedY) > 0.1f);
        Ani.SetFloat(m_SpeedYKey, Movement.SpeedY);
        if (!Movement.isNpc)
        {
            Ani.SetFloat(m_AttackingKey, (Singleton<GameCtrl>.Instance.GameResult) ? 1 : 0);
        }
    }

    public void Kill()
    {
        if (m_DiedParticlePrefab)
        {
            // The spawned effect is destroyed after 2 seconds, so the prefab needs no cleanup of
            // its own.
            Destroy(Instantiate(m_DiedParticlePrefab, transform.position, Quaternion.identity).gameObject, 2);
        }
    }
}
