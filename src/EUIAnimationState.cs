/// <summary>
/// 菜单人物的动画状态
/// </summary>
public enum EUIAnimationState
{
    Idle,
    Down,
    Move,
    Jump
}
