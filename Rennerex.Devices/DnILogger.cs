/*
 * Formats log lines and hands them to one shared relay, which raises an event for whoever
 * subscribes. A caller gets a DnILogger tagged with its own class name from GetCurrentClassLogger,
 * then calls Trace, Debug or Error. Each of these builds a tab-separated line and passes it, with
 * its level, to LogRelay.Instance. Nothing is written or filtered here: if no handler is
 * subscribed, the message is dropped.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace Rennerex.Devices
{
    public class DnILogger
    {
        #region static implementations
        /// <summary>
        /// Process-wide singleton: every logger instance publishes through this one event, so a
        /// single subscription receives messages from all classes.
        /// </summary>
        public class LogRelay
        {
            public delegate void LoggingEvent(string logMessage, LogLevel level);
            private static LogRelay instance;
            private static readonly object instanceLock = new object();

            /// <summary>
            /// Double-checked locking: the outer check skips the lock once the instance exists, and
            /// the inner check stops two threads that both passed the first check from each
            /// building an instance.
            /// </summary>
            public static LogRelay Instance
            {
                get
                {
                    if (instance == null)
                    {
                        lock (instanceLock)
                        {
                            if (instance == null)
                            {
                                instance = new LogRelay();
                            }
                        }
                    }

                    return instance;
                }
            }

            public event LoggingEvent LogEvent;

            private LogRelay()
            {
            }

            public void RelayLogMessage(string message, LogLevel level)
            {
                // Copying the delegate to a local keeps a handler that unsubscribes between the
                // null check and the call from causing a NullReferenceException.
                LoggingEvent handler = LogEvent;
                if (handler != null)
                    handler(message, level);
            }
        }

        /// <summary>
        /// The level is only passed on to subscribers; this class does no filtering by it.
        /// </summary>
        public enum LogLevel
        {
            Error = 0,
            Debug = 1,
            Trace = 2,
        }

        public static DnILogger GetCurrentClassLogger()
        {
            try
            {
                // Frame 1 is the method that called GetCurrentClassLogger, so its ReflectedType
                // names the calling class; string.Concat turns a null type into an empty name,
                // giving "[]".
                System.Reflection.MethodBase thisMethod = new StackFrame(1).GetMethod();
                string className = string.Concat(thisMethod.ReflectedType);
                return new DnILogger("[" + className + "]");
            }
            catch (Exception ex)
            {
                // log the class load error, then return the default class
                DnILogger unknownLogger = new DnILogger("[Unknown]");
                // The fallback logger reports its own creation failure through the relay before it
                // is returned, so the caller still receives a logger.
                unknownLogger.Error("Error instantiating logger", ex);
                return unknownLogger;
            }
        }
        #endregion // "static implementations"

        #region instance implementations
        private string ClassName { get; set; }
        private DnILogger(string className)
        {
            ClassName = className;
        }

        public void Trace(string message)
        {
            OutputMessage("[TRACE]", message, LogLevel.Trace);
        }

        public void Trace(string message, Exception ex)
        {
            OutputMessage("[TRACE]", message, LogLevel.Trace, ex);
        }

        public void Debug(string message)
        {
            OutputMessage("[DEBUG]", message, LogLevel.Debug);
        }

        public void Debug(string message, Exception ex)
        {
            OutputMessage("[DEBUG]", message, LogLevel.Debug, ex);
        }

        public void Error(string message)
        {
            OutputMessage("[ERROR]", message, LogLevel.Error);
        }

        public void Error(string message, Exception ex)
        {
            OutputMessage("[ERROR]", message, LogLevel.Error, ex);
        }

        /// <summary>
        /// Trim removes the trailing newline that OutputMessage appends, so subscribers receive the
        /// text without it.
        /// </summary>
        private void OutputTextToLog(string message, LogLevel level)
        {
            // this will raise the event that an implementer can use to capture log messages
            LogRelay.Instance.RelayLogMessage(message.Trim(), level);
        }

        /// <summary>
        /// Builds for example "&lt;timestamp&gt;\t[ERROR]\t[Pump]\tmessage" plus a newline, and
        /// adds the exception's ToString text on the next line when one is given; the timestamp is
        /// DateTime.Now in the current culture's format.
        /// </summary>
        private void OutputMessage(string levelText, string message, LogLevel level, Exception ex = null)
        {
            // create log message
            var builder = new StringBuilder();
            builder.Append(DateTime.Now.ToString());
            builder.Append("\t");
            builder.Append(levelText);
            builder.Append("\t");
            builder.Append(ClassName);
            builder.Append("\t");
            builder.Append(message);
            builder.Append(Environment.NewLine);

            // output exception if it is passed in
            if (ex != null)
            {
                builder.Append(ex.ToString());
                builder.Append(Environment.NewLine);
            }

            // pass it to logger to output
            OutputTextToLog(builder.ToString(), level);
        }
        #endregion // "instance implementations"
    }
}
