/// <summary>
/// 游戏类型, 互推列表和好游快爆的游戏编号按它区分
/// </summary>
public enum EGameType
{
    /// <summary>
    /// None is 0; ToiletSuccess, which Program gives to Main and HYKBManager, is 11.
    /// </summary>
    None,
    Wonderful,
    BusSuccess,
    SuperHero,
    Cowherd,
    Tempo,
    BalloonHero,
    WarOfHill,
    TextAdventure,
    Brain,
    Meow,
    ToiletSuccess,
    ToiletSuccess2
}
