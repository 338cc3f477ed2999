/*
 * Keeps one multicast delegate per event type and invokes it for each matching event.
 */
using System.Collections.Generic;

namespace mud.combat
{
    /// <summary>
    /// An agent's own handlers by event type; Dispatch calls those registered for e.eventType.
    /// </summary>
    public class EventDispatcher
    {
        private Dictionary<EventType, OnEventCallback> callbacks = new Dictionary<EventType, OnEventCallback>();

        public void Register(EventType eventType, OnEventCallback callback)
        {
            OnEventCallback registered;
            callbacks.TryGetValue(eventType, out registered);
            // For a new type registered is null, and null plus callback is just callback; the same
            // callback registered twice runs twice per dispatch, in registration order.
            callbacks[eventType] = registered + callback;
        }

        public void Dispatch(IEvent e)
        {
            OnEventCallback callback;
            if (callbacks.TryGetValue(e.eventType, out callback))
            {
                callback(e);
            }
        }

        public void Clear()
        {
            callbacks.Clear();
        }
    }
}
