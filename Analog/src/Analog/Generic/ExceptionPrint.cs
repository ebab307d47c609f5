using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Analog.Generic
{
    /// <summary>
    /// Tool-wide log. Every message goes to the console and to Trace; a message whose caller asks
    /// to tell the user is also shown in a message box.
    /// </summary>
    public static class ExceptionPrint
    {
        private static readonly object m_lock = new object();
        private static bool m_initialized;

        /// <summary>
        /// Sends Trace output to the console as well, once; later calls do nothing. At exit the
        /// log and Console stop writing to the console: Mono may close it before the finalizers
        /// run, and one that logs then (a view's, which stops the view again) would throw.
        /// </summary>
        public static void Initialize()
        {
            lock (m_lock)
            {
                if (m_initialized)
                {
                    return;
                }
                ConsoleTraceListener console = new ConsoleTraceListener();
                Trace.Listeners.Add(console);
                Trace.AutoFlush = true;
                AppDomain.CurrentDomain.ProcessExit += delegate
                {
                    Trace.Listeners.Remove(console);
                    Console.SetOut(System.IO.TextWriter.Null);
                };
                m_initialized = true;
            }
        }

        /// <summary>
        /// Logs an error as "Error: class.method: message"; showUser also puts it in a message box.
        /// </summary>
        public static void PrintError(string className, string methodName, string message, bool showUser)
        {
            Print("Error", className, methodName, message, showUser, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Logs a caught exception's message; showUser also puts it in a message box.
        /// </summary>
        public static void PrintException(string className, string methodName, string message, bool showUser = false)
        {
            Print("Exception", className, methodName, message, showUser, MessageBoxIcon.Warning);
        }

        public static void PrintInfo(string message)
        {
            Write("Info: " + message);
        }

        private static void Print(string kind, string className, string methodName, string message, bool showUser, MessageBoxIcon icon)
        {
            string text = String.Format("{0}: {1}.{2}: {3}", kind, className, methodName, message);
            Write(text);
            if (showUser)
            {
                MessageBox.Show(message, className + " " + kind, MessageBoxButtons.OK, icon);
            }
        }

        /// <summary>
        /// With Initialize done, Trace already copies to the console, so the text is written once.
        /// </summary>
        private static void Write(string text)
        {
            if (m_initialized)
            {
                Trace.WriteLine(text);
            }
            else
            {
                Console.WriteLine(text);
                Trace.WriteLine(text);
            }
        }
    }
}
