/// <summary>
/// 游戏状态
/// </summary>
public enum EGameState
{
    Menu,
    Game
}
