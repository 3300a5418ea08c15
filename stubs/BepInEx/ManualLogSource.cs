// Stand-in for the BepInEx mod loader's log: each line goes to the console with its level.
namespace BepInEx.Logging
{
    using System;

    public class ManualLogSource
    {
        private readonly string m_name;

        public ManualLogSource(string name)
        {
            m_name = name;
        }

        public void LogInfo(object data)
        {
            Write("Info", data);
        }

        public void LogWarning(object data)
        {
            Write("Warning", data);
        }

        public void LogError(object data)
        {
            Write("Error", data);
        }

        private void Write(string level, object data)
        {
            Console.WriteLine($"[{level,-7}:{m_name}] {data}");
        }
    }
}
