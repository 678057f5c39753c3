using System;
using System.Collections.Generic;

/// <summary>
/// Sends a message with an argument of type T to every listener of that message and type.
/// Each argument type keeps its own listeners.
/// </summary>
public static class Messenger<T>
{
    static Dictionary<MessengerMessageType, List<Action<T>>> Listeners = new Dictionary<MessengerMessageType, List<Action<T>>>();

    //! register a listener
    public static void AddListener(MessengerMessageType Type, Action<T> Handler)
    {
        List<Action<T>> L;

        if (!Listeners.TryGetValue(Type, out L))
        {
            L = new List<Action<T>>();
            Listeners[Type] = L;
        }

        L.Add(Handler);
    }

    //! unregister a listener
    public static void RemoveListener(MessengerMessageType Type, Action<T> Handler)
    {
        List<Action<T>> L;

        if (Listeners.TryGetValue(Type, out L))
        {
            L.Remove(Handler);
        }
    }

    /// <summary>
    /// Calls the listeners over a copy of the list, so a listener may add or remove listeners (its
    /// own included) while the broadcast runs; those present when it began are all called.
    /// </summary>
    public static void Broadcast(MessengerMessageType Type, T Arg)
    {
        List<Action<T>> L;

        if (Listeners.TryGetValue(Type, out L))
        {
            foreach (Action<T> Handler in new List<Action<T>>(L))
            {
                Handler(Arg);
            }
        }
    }
}
