/*
 * The buttons only set aimSpeed, and Update copies it into the rigidbody's horizontal speed each
 * frame while control is on, keeping the vertical speed; Jump sets the vertical speed directly.
 * Turning control off, as both Success and Failed do, stops the unit at once, and Failed also
 * plays the kill animation.
 */
using UnityEngine;

/// <summary>
/// 角色移动: 屏幕按钮调用 MoveLeft/MoveRight (按住时每帧), Stop (松开), Jump (按下).
/// 每帧把 AimSpeed 设为刚体的水平速度; 不能控制时不移动.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class UnitMovement : MonoBehaviour
{
    public bool isNpc;
    public float moveSpeed = 5f;
    public float jumpSpeed = 10f;

    private bool canControl;
    public bool CanControl
    {
        get { return canControl; }
        set
        {
            canControl = value;
            if (!canControl)
            {
                // The x speed is zeroed here as well as aimSpeed because Update stops writing the
                // velocity once control is off; without this, the body could keep its last
                // horizontal speed.
                Stop();
            }
        }
    }

    private float aimSpeed;
    /// <summary>
    /// 目标水平速度
    /// </summary>
    public float AimSpeed { get { return aimSpeed; } }

    public float SpeedY { get { return Body.velocity.y; } }

    // 竖直速度为0即站在地面上
    public bool IsGrounded { get { return Mathf.Abs(SpeedY) < 0.01f; } }

    private Rigidbody2D m_Body;
    private Rigidbody2D Body
    {
        get
        {
            return m_Body ?? (m_Body = GetComponent<Rigidbody2D>());
        }
    }

    void Update()
    {
        if (canControl)
        {
            Body.velocity = new Vector2(aimSpeed, Body.velocity.y);
        }
    }

    #region 按钮操作
    public void MoveLeft()
    {
        if (canControl)
        {
            aimSpeed = -moveSpeed;
        }
    }

    public void MoveRight()
    {
        if (canControl)
        {
            aimSpeed = moveSpeed;
        }
    }

    public void Stop()
    {
        aimSpeed = 0;
        Body.velocity = new Vector2(0, Body.velocity.y);
    }

    public void Jump()
    {
        if (canControl && IsGrounded)
        {
            Body.velocity = new Vector2(Body.velocity.x, jumpSpeed);
        }
    }
    #endregion

    #region 结果
    public void Success()
    {
        CanControl = false;
    }

    public void Failed()
    {
        CanControl = false;
        GameCtrl.Instance.curUnitAnimation.Kill();
    }
    #endregion
}
