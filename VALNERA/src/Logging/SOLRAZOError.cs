/*
 * Builds error-type messages, either as SOLRAZOError instances or through static Throw helpers
 * that pass them straight to MessageHandler.ThrowMessage. Overloads taking an exception append its
 * ToString() on a new line, so the exception text becomes part of the message.
 */
using System;

namespace VALNERA.Logging
{
    public class SOLRAZOError : SOLRAZOMessage
    {
        /// <summary>
        /// The static Throw methods send a plain SOLRAZOMessage of type ERROR, not a SOLRAZOError
        /// instance.
        /// </summary>
        public static void Throw(string message)
        {
            MessageHandler.ThrowMessage(new SOLRAZOMessage(message, MessageTypes.ERROR));
        }

        public static void Throw(string message, MessageDistributionLevel dist_level)
        {
            MessageHandler.ThrowMessage(new SOLRAZOMessage(message, MessageTypes.ERROR, dist_level));
        }

        public static void Throw(string message, Exception e)
        {
            // Uses APP as the distribution level, the same default a SOLRAZOMessage gets when none
            // is given.
            Throw(message, e, MessageDistributionLevel.APP);
        }

        public static void Throw(string message, Exception e, MessageDistributionLevel dist_level)
        {
            // e must not be null, since e.ToString() is called before anything is sent.
            Throw(message + Environment.NewLine + e.ToString(), dist_level);
        }

        public SOLRAZOError(string message)
            : base(message, MessageTypes.ERROR)
        {
        }

        /// <summary>
        /// The exception text is joined before the base constructor runs, so a null e fails during
        /// construction.
        /// </summary>
        public SOLRAZOError(string message, Exception e)
            : base(message + Environment.NewLine + e.ToString(), MessageTypes.ERROR)
        {
        }

    }
}
