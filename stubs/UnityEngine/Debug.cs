/* Stand-in for UnityEngine.Debug: log lines go to the console. */
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            // Unlike Unity, which only logs the exception, this stub also keeps it in
            // Engine.Errors.
            Engine.Errors.Add(exception);
            Console.Error.WriteLine("Exception: " + exception);
        }
    }
}
