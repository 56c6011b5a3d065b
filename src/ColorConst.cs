/// <summary>
/// Named color tags as string constants, each a six-digit hex RGB code in square brackets, to be
/// put in front of text. Because they are const, their values are copied into the calling code when
/// it compiles.
/// </summary>
public class ColorConst
{
    // 红
    public const string RED = "[FF0000]";

    // 绿色
    public const string GREEN = "[01FF00]";

    // 蓝色
    public const string BLUE = "[0100FF]";

    // 白色
    public const string WHITE = "[FFFFFF]";

    // 黑色
    public const string BLACK = "[010000]";

    // 灰色
    public const string GRAY = "[888888]";

    // 咖啡棕色
    public const string BROWN = "[3F2A11]";

    // 黄色
    public const string YELLOW = "[FFFF00]";

    // 橙色
    public const string MIDDLE_YELLOW = "[F3BF6A]";

    // 浅黄色
    public const string EASY_YELLOW = "[F8E1B5]";

    // 棕黄色
    public const string BROWN_YELLOW = "[FFD800]";
}
