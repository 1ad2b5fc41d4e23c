/*
 * An event with one argument: handlers are registered once each and called in registration order.
 * Rise calls the handlers registered when it started, so a handler may unregister itself (or
 * others) while it runs.
 */
using System;
using System.Collections.Generic;

namespace Observable
{
    public class Subject<T>
    {
        private readonly List<Action<T>> handlers = new List<Action<T>>();

        public void Register(Action<T> handler)
        {
            if (handler != null && !handlers.Contains(handler))
            {
                handlers.Add(handler);
            }
        }

        public void Unregister(Action<T> handler)
        {
            handlers.Remove(handler);
        }

        public void Rise(T value)
        {
            foreach (Action<T> handler in handlers.ToArray())
            {
                handler(value);
            }
        }
    }
}
