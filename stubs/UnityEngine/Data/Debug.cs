// Stand-in for Unity's Debug: log lines go to Console.Out and to Debug.Messages; drawing calls draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        static Debug() { Engine.OnReset += ResetState; }

        /// <summary>Every line logged since the last Engine.Reset; warnings and errors carry a "Warning: " / "Error: " prefix.</summary>
        public static List<string> Messages { get; } = new List<string>();

        /// <summary>Called by Engine.Reset.</summary>
        internal static void ResetState() { lock (Messages) Messages.Clear(); }

        static void Write(string line)
        {
            lock (Messages) Messages.Add(line);
            Console.Out.WriteLine(line);
        }

        static string Text(object message) => message == null ? "Null" : message.ToString();

        public static void Log(object message) => Write(Text(message));
        /// <summary>
        /// The context argument is ignored in this stub, as in the other context overloads; Unity
        /// uses it to highlight that object when the log entry is selected in the Editor.
        /// </summary>
        public static void Log(object message, Object context) => Write(Text(message));
        public static void LogFormat(string format, params object[] args) => Write(string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning: " + Text(message));
        public static void LogWarning(object message, Object context) => Write("Warning: " + Text(message));
        public static void LogError(object message) => Write("Error: " + Text(message));
        public static void LogError(object message, Object context) => Write("Error: " + Text(message));
        public static void LogException(Exception exception) => Write("Error: " + exception);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
    }
}
