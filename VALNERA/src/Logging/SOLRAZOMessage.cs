/*
 * A message record holding text, type, timestamp, distribution level and log flag, plus static
 * helpers that post messages to MessageHandler and show dialogs through a replaceable displayer.
 * Every Show overload funnels into the six-argument one, which holds message_display_lock for the
 * whole display. As a result only one dialog shows at a time and the displayer cannot be swapped
 * mid-display, while ShowingMessage reads true. Each instance takes a sequence number when
 * created, and CompareTo orders by that number.
 */
using System;
using System.Windows.Forms;

namespace VALNERA.Logging
{
    public class SOLRAZOMessage : IComparable<SOLRAZOMessage>
    {
        /// <summary>
        /// The source exception is passed along so a custom displayer can use it; the default one
        /// ignores it.
        /// </summary>
        public delegate DialogResult MessageDisplayer(string message, string title, MessageBoxButtons buttons,
                                       MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
                                       Exception source_exception);

        private static MessageDisplayer _message_display = DefaultMessageDisplayer;
        private static object message_display_lock = new object();

        /// <summary>
        /// This takes the same lock as Show, so it waits until any open dialog closes. The value
        /// must not be null, because Show invokes it directly.
        /// </summary>
        public static void RegisterMessageDisplayer(MessageDisplayer message_display)
        {
            lock (message_display_lock)
            {
                _message_display = message_display;
            }
        }

        public static void RestoreDefaultMessageDisplayer()
        {
            lock (message_display_lock)
            {
                _message_display = DefaultMessageDisplayer;
            }
        }

        private static DialogResult DefaultMessageDisplayer(string message, string title, MessageBoxButtons buttons,
                                  MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
                                  Exception source_exception)
        {
            // Only the text, title and button settings reach MessageBox; source_exception is
            // dropped.
            return MessageBox.Show(message, title, buttons, icon, defaultButton);
        }

        /// <summary>
        /// This has its own lock, separate from message_display_lock, so ShowingMessage can be read
        /// while a dialog holds the display lock.
        /// </summary>
        private static bool showing_message = false;
        private static object showing_message_lock = new object();

        public static bool ShowingMessage
        {
            get
            {
                lock (showing_message_lock)
                {
                    return showing_message;
                }
            }

            // Only Show changes this flag.
            private set
            {
                lock (showing_message_lock)
                {
                    showing_message = value;
                }
            }
        }
        
        /// <summary>
        /// The Throw overloads post MESSAGE-type messages to MessageHandler instead of showing a
        /// dialog here.
        /// </summary>
        public static void Throw(string text)
        {
            MessageHandler.ThrowMessage(new SOLRAZOMessage(text, MessageTypes.MESSAGE));
        }

        public static void Throw(string text, MessageDistributionLevel dist_level)
        {
            MessageHandler.ThrowMessage(new SOLRAZOMessage(text, MessageTypes.MESSAGE, dist_level));
        }

        /// <summary>
        /// log=false is carried on the message to MessageHandler through the Log property.
        /// </summary>
        public static void Throw(string text, bool log)
        {
            MessageHandler.ThrowMessage(new SOLRAZOMessage(text, MessageTypes.MESSAGE, log));
        }

        public static DialogResult Show(string message)
        {
            // The (Exception)null cast routes the call to the overloads that take an exception.
            return Show(message, string.Empty, (Exception)null);
        }

        public static DialogResult Show(string message, string title)
        {
            return Show(message, title, (Exception) null);
        }

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
        {
            return Show(message, title, (Exception) null, buttons);
        }

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(message, title, (Exception) null, buttons, icon);
        }

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(message, title, (Exception) null, buttons, icon, defaultButton);
        }

        public static DialogResult Show(string message, string title, Exception e)
        {
            // This fills in the defaults. For example, Show("x", "t") ends with OK, Asterisk,
            // Button1 and a null exception.
            return Show(message, title, e, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string message, string title, Exception e, MessageBoxButtons buttons)
        {
            return Show(message, title, e,  buttons, MessageBoxIcon.Asterisk);
        }

        public static DialogResult Show(string message, string title, Exception e, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(message, title, e, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string message, string title, Exception e, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            lock (message_display_lock)
            {
                try
                {
                    // The finally block clears the flag even if the displayer throws, and the
                    // exception still propagates.
                    ShowingMessage = true;
                    return _message_display.Invoke(message, title, buttons, icon, defaultButton, e);
                }
                finally
                {
                    ShowingMessage = false;
                }
            }
        }

        private static int counter_seed = 0;

        private static int NextCounter
        {
            get
            {
                // The increment and read happen under a lock on the type object, so concurrent
                // constructions get distinct numbers: 1, then 2, and so on.
                lock (typeof(SOLRAZOMessage))
                {
                    counter_seed++;
                    return counter_seed;
                }
            }
        }

        /// <summary>
        /// Field initializers run before every constructor body, so every instance gets a number
        /// and a timestamp whichever constructor is used.
        /// </summary>
        private int counter = NextCounter;
        /// <summary>
        /// When a constructor does not set it, this keeps the default value of MessageTypes.
        /// </summary>
        protected MessageTypes type;
        /// <summary>
        /// This is local time at construction, not the time the message is handled.
        /// </summary>
        protected DateTime timestamp = DateTime.Now;
        protected string text = string.Empty;
        protected MessageDistributionLevel dist_level = MessageDistributionLevel.APP;
        private bool log = true;

        public SOLRAZOMessage()
        {
            text = string.Empty;
        }

        public SOLRAZOMessage(bool log)
        {
            this.log = log;
        }

        public SOLRAZOMessage(bool log, MessageDistributionLevel dist_level)
        {
            this.log = log;
            this.dist_level = dist_level;
        }

        public SOLRAZOMessage(string text)
        {
            // null becomes an empty string; with the initializer and the parameterless
            // constructor, Text never returns null.
            this.text = text == null ? string.Empty : text;
        }

        public SOLRAZOMessage(string text, MessageDistributionLevel dist_level)
        {
            this.text = text == null ? string.Empty : text;
            this.dist_level = dist_level;
        }

        public SOLRAZOMessage(string text, bool log)
        {
            this.text = text == null ? string.Empty : text;
            this.log = log;
        }

        public SOLRAZOMessage(string text, MessageTypes type)
        {
            this.text = text == null ? string.Empty : text;
            this.type = type;
        }

        public SOLRAZOMessage(string text, MessageTypes type, MessageDistributionLevel dist_level)
        {
            this.text = text == null ? string.Empty : text;
            this.type = type;
            this.dist_level = dist_level;
        }

        public SOLRAZOMessage(string text, MessageTypes type, bool log)
        {
            this.text = text == null ? string.Empty : text;
            this.type = type;
            this.log = log;
        }

        public DateTime TimeStamp
        {
            get { return timestamp; }
        }

        public string Text
        {
            get { return text; }
        }

        public MessageTypes Type
        {
            get { return type; }
        }

        public MessageDistributionLevel DistributionLevel
        {
            get { return dist_level; }
        }

        public bool Log
        {
            get { return log; }
            // The setter is public, so the log choice can change after construction.
            set { log = value; }
        }

        public override string ToString()
        {
            // The type name is padded to seven characters so columns line up, and HH is 24-hour.
            // For example, ERROR gives "(ERROR  ) " before the text.
            return "<" + timestamp.ToString("yyyy-MM-dd HH:mm:ss") + "> (" + type.ToString().PadRight(7) + ") " + text;
        }

        public int CompareTo(SOLRAZOMessage other)
        {
            // Ordering follows the creation sequence, not TimeStamp; a null other throws
            // NullReferenceException.
            return counter.CompareTo(other.counter);
        }

    }
}
