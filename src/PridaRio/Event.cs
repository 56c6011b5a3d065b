namespace PridaRio
{
    /// <summary>
    /// 事件参数, EventManager 的处理函数收到它 (可以为 null)
    /// </summary>
    public class Event
    {
    }
}
