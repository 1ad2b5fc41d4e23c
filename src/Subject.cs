/*
 * A parameterless event: handlers are registered once each and called in registration order.
 * Rise calls the handlers registered when it started, so a handler may unregister itself (or
 * others) while it runs.
 */
using System;
using System.Collections.Generic;

namespace Observable
{
    public class Subject
    {
        private readonly List<Action> handlers = new List<Action>();

        public void Register(Action handler)
        {
            if (handler != null && !handlers.Contains(handler))
            {
                handlers.Add(handler);
            }
        }

        public void Unregister(Action handler)
        {
            handlers.Remove(handler);
        }

        public void Rise()
        {
            foreach (Action handler in handlers.ToArray())
            {
                handler();
            }
        }
    }
}
