/// <summary>
/// 触发条件的组合方式
/// </summary>
public enum EContitionType
{
    AND,
    OR,
    NOT
}
