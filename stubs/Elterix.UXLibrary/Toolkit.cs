// Stand-in for the host framework's Toolkit: only the members that Elterix.Wpf.UI calls.
namespace Ellemex.Framework.Toolkit
{
    using System;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>
    /// Writes the log to <see cref="Trace"/>.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Logs a debug message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void Debug(string message)
        {
            Trace.WriteLine(message, "Debug");
        }

        /// <summary>
        /// Logs a debug message with a value.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="value">The value.</param>
        public static void Debug(string message, object value)
        {
            Trace.WriteLine(message + ": " + value, "Debug");
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void Warn(string message)
        {
            Trace.WriteLine(message, "Warn");
        }

        /// <summary>
        /// Logs a warning with its exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public static void Warn(string message, Exception exception)
        {
            Trace.WriteLine(message + ": " + exception, "Warn");
        }
    }

    /// <summary>
    /// Runs work that nobody waits for.
    /// </summary>
    public static class ThrowAway
    {
        /// <summary>
        /// Runs the action on the thread pool without waiting; what it throws is logged.
        /// </summary>
        /// <param name="action">The action.</param>
        public static void Invoke(Action action)
        {
            ThreadPool.QueueUserWorkItem(state =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Thrown-away action failed", ex);
                    }
                });
        }
    }

    /// <summary>
    /// An error of the framework.
    /// </summary>
    public class FrameworkException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FrameworkException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public FrameworkException(string message)
            : base(message)
        {
        }
    }
}
