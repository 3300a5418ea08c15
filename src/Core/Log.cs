namespace GrizzlyBulwark.Core
{
    using System;
    using BepInEx.Logging;

    /// <summary>
    ///     Thin facade over BepInEx's logger so every call site reads the same way and nothing else has
    ///     to hold a reference to the plugin object.
    /// </summary>
    internal static class Log
    {
        /// <summary>
        /// Null until Bind runs; the ?. calls make early logging a no-op rather than an exception.
        /// </summary>
        private static ManualLogSource sink;

        public static void Bind(ManualLogSource source)
        {
            sink = source;
        }

        public static void Info(string message)
        {
            sink?.LogInfo(message);
        }

        public static void Warning(string message)
        {
            sink?.LogWarning(message);
        }

        /// <summary>Logs a Harmony patch failure without letting it unwind into the game's own call.</summary>
        public static void Failure(string context, Exception error)
        {
            // The exception's string carries its type, message and stack trace.
            sink?.LogError($"{context}: {error}");
        }
    }
}
