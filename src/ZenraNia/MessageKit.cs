/*
 * Provides a static publish/subscribe table keyed by integer message types. It comes in three
 * forms: handlers with no argument, with one argument U, or with two arguments U and V. Observers
 * register with AddObserver and are called by Post for the same message type, last registered
 * first. RemoveObserver and ClearMessageTable undo registrations. Each generic instantiation keeps
 * its own static dictionary, so MessageKit<int> and MessageKit<string> never reach each other's
 * handlers even under the same message type, and the non-generic class is separate again.
 */
using System;
using System.Collections.Generic;

namespace ZenraNia
{
    public static class MessageKit
    {
        /// <summary>
        /// Maps each message type to its handlers. A list created on first AddObserver stays in the
        /// table, even once emptied, until ClearMessageTable removes it.
        /// </summary>
        static Dictionary<Int32, List<Action>> observersList = new Dictionary<Int32, List<Action>>();

        public static void AddObserver (Int32 messageType, Action handler)
        {
            List<Action> observerHandlersForMessageType = null;

            if (!observersList.TryGetValue(messageType, out observerHandlersForMessageType))
            {
                observerHandlersForMessageType = new List<Action>();
                observersList.Add(messageType, observerHandlersForMessageType);
            }

            // Delegate equality compares target and method, so registering the same method on the
            // same object twice leaves a single entry.
            if (!observerHandlersForMessageType.Contains(handler))
            {
                observersList[messageType].Add(handler);
            }
        }

        public static void RemoveObserver (Int32 messageType, Action handler)
        {
            List<Action> observerHandlersForMessageType = null;
            // Removing an unknown handler or message type does nothing.
            if (observersList.TryGetValue(messageType, out observerHandlersForMessageType) && observerHandlersForMessageType.Contains(handler))
            {
                observerHandlersForMessageType.Remove(handler);
            }
        }
        
        public static void Post (Int32 messageType)
        {
            List<Action> observerHandlersForMessageType = null;
            if (observersList.TryGetValue(messageType, out observerHandlersForMessageType))
            {
                // Walking down from the last index lets a handler remove itself during Post
                // without the loop skipping the next one. Handlers added during Post wait for the
                // next Post. E.g. A added before B: Post calls B, then A. An exception from a
                // handler leaves those at lower indexes uncalled.
                for (int i = observerHandlersForMessageType.Count - 1; i >= 0; --i)
                    observerHandlersForMessageType[i]();
            }
        }

        public static void ClearMessageTable (int messageType)
        {
            // Drops every handler for this message type only; the overload without arguments
            // empties this class's whole table.
            if (observersList.ContainsKey(messageType))
                observersList.Remove(messageType);
        }

        public static void ClearMessageTable ()
        {
            observersList.Clear();
        }
    }


    public static class MessageKit<U, V>
    {
        /// <summary>
        /// C# gives every closed generic type its own static fields, so there is one table per
        /// &lt;U, V&gt; pair.
        /// </summary>
        static Dictionary<Int32, List<Action<U, V>>> observersList = new Dictionary<int, List<Action<U, V>>>();

        public static void AddObserver(Int32 messageType, Action<U, V> handler)
        {
            List<Action<U, V>> observerHandlersForMessageType = null;

            if (!observersList.TryGetValue(messageType, out observerHandlersForMessageType))
            {
                observerHandlersForMessageType = new List<Action<U, V>>();
                observersList.Add(messageType, observerHandlersForMessageType);
            }

            if (!observerHandlersForMessageType.Contains(handler))
            {
                observersList[messageType].Add(handler);
            }
        }

        public static void RemoveObserver(Int32 messageType, Action<U, V> handler)
        {
            List<Action<U, V>> observerHandlersForMessageType = null;
            if (observersList.TryGetValue(messageType, out observerHandlersForMessageType) && observerHandlersForMessageType.Contains(handler))
            {
                observerHandlersForMessageType.Remove(handler);
            }
        }

        public static void Post(Int32 messageType, U firstParam, V secondParam)
        {
            List<Action<U, V>> observerHandlersForMessageType = null;
            if (observersList.TryGetValue(messageType, out observerHandlersForMessageType))
            {
                // Same reverse order as the non-generic Post; both parameters go unchanged to
                // every handler.
                for (int i = observerHandlersForMessageType.Count - 1; i >= 0; --i)
                    observerHandlersForMessageType[i](firstParam, secondParam);
            }

        }

        public static void ClearMessageTable(int messageType)
        {
            if (observersList.ContainsKey(messageType))
                observersList.Remove(messageType);
        }

        public static void ClearMessageTable()
        {
            observersList.Clear();
        }
    }

    public static class MessageKit<U>
    {
        /// <summary>
        /// One table per U; handlers here are reached only by Post on the same MessageKit&lt;U&gt;.
        /// </summary>
        static Dictionary<Int32, List<Action<U>>> observersList = new Dictionary<int, List<Action<U>>>();

        public static void AddObserver(Int32 messageType, Action<U> handler)
        {
            List<Action<U>> observerHandlersForMessageType = null;

            if (!observersList.TryGetValue(messageType, out observerHandlersForMessageType))
            {
                observerHandlersForMessageType = new List<Action<U>>();
                observersList.Add(messageType, observerHandlersForMessageType);
            }

            if (!observerHandlersForMessageType.Contains(handler))
            {
                observersList[messageType].Add(handler);
            }
        }

        public static void RemoveObserver(Int32 messageType, Action<U> handler)
        {
            List<Action<U>> observerHandlersForMessageType = null;
            if (observersList.TryGetValue(messageType, out observerHandlersForMessageType) && observerHandlersForMessageType.Contains(handler))
            {
                observerHandlersForMessageType.Remove(handler);
            }
        }

        public static void Post(Int32 messageType, U param)
        {
            List<Action<U>> observerHandlersForMessageType = null;
            if (observersList.TryGetValue(messageType, out observerHandlersForMessageType))
            {
                for (int i = observerHandlersForMessageType.Count - 1; i >= 0; --i)
                    observerHandlersForMessageType[i](param);
            }

        }

        public static void ClearMessageTable(int messageType)
        {
            if (observersList.ContainsKey(messageType))
                observersList.Remove(messageType);
        }

        public static void ClearMessageTable()
        {
            observersList.Clear();
        }
    }


}
