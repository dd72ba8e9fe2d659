using System.Collections.Generic;

namespace VALNERA.Logging
{
    /// <summary>
    /// Queues thrown messages for one reader. ThrowMessage hands every message to each handler
    /// made so far, and each reader empties its own queue through PendingMessages.
    /// </summary>
    public class MessageHandler
    {
        private static readonly List<MessageHandler> handlers = new List<MessageHandler>();

        private readonly Queue<SOLRAZOMessage> pending = new Queue<SOLRAZOMessage>();

        public MessageHandler()
        {
            lock (handlers)
                handlers.Add(this);
        }

        public static void ThrowMessage(SOLRAZOMessage message)
        {
            lock (handlers)
            {
                foreach (MessageHandler handler in handlers)
                    lock (handler.pending)
                        handler.pending.Enqueue(message);
            }
        }

        /// <summary>
        /// The queued messages in the order they were thrown; reading empties the queue.
        /// </summary>
        public SOLRAZOMessage[] PendingMessages
        {
            get
            {
                lock (pending)
                {
                    SOLRAZOMessage[] messages = pending.ToArray();
                    pending.Clear();
                    return messages;
                }
            }
        }
    }
}
