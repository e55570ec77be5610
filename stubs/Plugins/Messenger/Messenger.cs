// Stand-in for the Advanced C# Messenger (variant taking the listener's owner type): named events delivered to every listener added under the name.
using System;
using System.Collections.Generic;

internal static class MessengerInternal
{
    private struct Listener
    {
        public Delegate Handler;
        public Type Owner;
    }

    private static readonly Dictionary<string, List<Listener>> eventTable = new Dictionary<string, List<Listener>>();

    public static void AddListener(string eventType, Delegate handler, Type owner)
    {
        if (handler == null)
        {
            return;
        }
        List<Listener> listeners;
        if (!eventTable.TryGetValue(eventType, out listeners))
        {
            listeners = new List<Listener>();
            eventTable[eventType] = listeners;
        }
        // Listeners of any delegate shape may share a name here; the Advanced C# Messenger throws
        // when a listener is added whose signature differs from the one already under that name.
        listeners.Add(new Listener { Handler = handler, Owner = owner });
    }

    // Removes the latest matching registration; removing one that is not there does nothing.
    public static void RemoveListener(string eventType, Delegate handler, Type owner)
    {
        List<Listener> listeners;
        if (handler == null || !eventTable.TryGetValue(eventType, out listeners))
        {
            return;
        }
        for (int i = listeners.Count - 1; i >= 0; i--)
        {
            if (listeners[i].Handler.Equals(handler) && (owner == null || listeners[i].Owner == null || listeners[i].Owner == owner))
            {
                listeners.RemoveAt(i);
                break;
            }
        }
        if (listeners.Count == 0)
        {
            eventTable.Remove(eventType);
        }
    }

    // The handlers of the given shape registered under the event, in the order they were added.
    // Taken as a copy, so a handler may add or remove listeners while the event is being delivered.
    public static List<T> GetHandlers<T>(string eventType) where T : class
    {
        List<T> handlers = new List<T>();
        List<Listener> listeners;
        if (eventTable.TryGetValue(eventType, out listeners))
        {
            foreach (Listener listener in listeners)
            {
                // A handler of another shape is skipped, so a broadcast with other argument types
                // just reaches fewer listeners; the Advanced C# Messenger throws on such a
                // broadcast.
                T handler = listener.Handler as T;
                if (handler != null)
                {
                    handlers.Add(handler);
                }
            }
        }
        return handlers;
    }
}

public static class Messenger
{
    public static void AddListener(string eventType, Callback handler, Type owner = null)
    {
        MessengerInternal.AddListener(eventType, handler, owner);
    }

    public static void RemoveListener(string eventType, Callback handler, Type owner = null)
    {
        MessengerInternal.RemoveListener(eventType, handler, owner);
    }

    public static void Broadcast(string eventType)
    {
        foreach (Callback handler in MessengerInternal.GetHandlers<Callback>(eventType))
        {
            handler();
        }
    }
}

public static class Messenger<T>
{
    public static void AddListener(string eventType, Callback<T> handler, Type owner = null)
    {
        MessengerInternal.AddListener(eventType, handler, owner);
    }

    public static void RemoveListener(string eventType, Callback<T> handler, Type owner = null)
    {
        MessengerInternal.RemoveListener(eventType, handler, owner);
    }

    public static void Broadcast(string eventType, T arg1)
    {
        foreach (Callback<T> handler in MessengerInternal.GetHandlers<Callback<T>>(eventType))
        {
            handler(arg1);
        }
    }
}

public static class Messenger<T, U>
{
    public static void AddListener(string eventType, Callback<T, U> handler, Type owner = null)
    {
        MessengerInternal.AddListener(eventType, handler, owner);
    }

    public static void RemoveListener(string eventType, Callback<T, U> handler, Type owner = null)
    {
        MessengerInternal.RemoveListener(eventType, handler, owner);
    }

    public static void Broadcast(string eventType, T arg1, U arg2)
    {
        foreach (Callback<T, U> handler in MessengerInternal.GetHandlers<Callback<T, U>>(eventType))
        {
            handler(arg1, arg2);
        }
    }
}

public static class Messenger<T, U, V>
{
    public static void AddListener(string eventType, Callback<T, U, V> handler, Type owner = null)
    {
        MessengerInternal.AddListener(eventType, handler, owner);
    }

    public static void RemoveListener(string eventType, Callback<T, U, V> handler, Type owner = null)
    {
        MessengerInternal.RemoveListener(eventType, handler, owner);
    }

    public static void Broadcast(string eventType, T arg1, U arg2, V arg3)
    {
        foreach (Callback<T, U, V> handler in MessengerInternal.GetHandlers<Callback<T, U, V>>(eventType))
        {
            handler(arg1, arg2, arg3);
        }
    }
}
