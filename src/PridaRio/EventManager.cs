/*
 * Keeps one multicast delegate per event name. Register combines a handler onto it, and a first
 * handler combines with null and stands alone. UnRegister removes the most recently added copy and
 * can leave null behind. PushEvent calls every handler in registration order, with this manager as
 * sender, and skips names that are unknown or emptied. A handler registered twice runs twice on
 * each push.
 */
using System.Collections.Generic;

namespace PridaRio
{
    /// <summary>
    /// 按事件名注册和派发的事件中心
    /// </summary>
    public class EventManager : Singleton<EventManager>
    {
        public delegate void EventHandler(object sender, Event args);

        private Dictionary<string, EventHandler> eventDic = new Dictionary<string, EventHandler>();

        public void Register(string eventName, EventHandler handler)
        {
            EventHandler handlers;
            eventDic.TryGetValue(eventName, out handlers);
            eventDic[eventName] = handlers + handler;
        }

        public void UnRegister(string eventName, EventHandler handler)
        {
            EventHandler handlers;
            if (eventDic.TryGetValue(eventName, out handlers))
            {
                eventDic[eventName] = handlers - handler;
            }
        }

        public void PushEvent(string eventName, Event args)
        {
            EventHandler handlers;
            if (eventDic.TryGetValue(eventName, out handlers) && null != handlers)
            {
                handlers(this, args);
            }
        }
    }
}
