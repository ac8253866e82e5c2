// Stand-in for the ootii Messages library (com.ootii.Messages): messages by name, at once or after a delay
// in game time, delivered to a copy of the listeners.
using System.Collections.Generic;
using UnityEngine;

namespace com.ootii.Messages
{
    public interface IMessage
    {
        string Type { get; }
        float Delay { get; }
    }

    public delegate void MessageHandler(IMessage rMessage);

    public static class MessageDispatcher
    {
        class Message : IMessage
        {
            public string Type { get; set; }
            public float Delay { get; set; }
            internal double due;
        }

        static readonly Dictionary<string, List<MessageHandler>> listeners = new Dictionary<string, List<MessageHandler>>();
        static readonly List<Message> pending = new List<Message>();

        public static void AddListener(string rMessageType, MessageHandler rHandler)
        {
            if (!listeners.TryGetValue(rMessageType, out List<MessageHandler> list)) listeners[rMessageType] = list = new List<MessageHandler>();
            list.Add(rHandler);
        }

        public static void RemoveListener(string rMessageType, MessageHandler rHandler)
        {
            if (listeners.TryGetValue(rMessageType, out List<MessageHandler> list)) list.Remove(rHandler);
        }

        public static void ClearListeners() { listeners.Clear(); }

        public static void SendMessage(string rType, float rDelay = 0f)
        {
            Message message = new Message { Type = rType, Delay = rDelay, due = Time.now + rDelay };
            if (rDelay > 0f) pending.Add(message); else Deliver(message);
        }

        static void Deliver(Message message)
        {
            if (!listeners.TryGetValue(message.Type, out List<MessageHandler> list)) return;
            foreach (MessageHandler handler in list.ToArray()) handler(message);
        }

        internal static void Tick()
        {
            foreach (Message m in pending.ToArray())
            {
                if (m.due > Time.now + 1e-6) continue;
                pending.Remove(m);
                Deliver(m);
            }
        }

        internal static void Reset() { listeners.Clear(); pending.Clear(); }
    }
}
