// Stand-in for the Unity engine: SystemInfo (a device id kept in the persistent-data folder).
using System.IO;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string id;
        static SystemInfo() { Host.reset += () => id = null; }

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                string file = Path.Combine(Application.persistentDataPath, "deviceUniqueIdentifier");
                if (File.Exists(file)) id = File.ReadAllText(file).Trim();
                if (string.IsNullOrEmpty(id)) { id = System.Guid.NewGuid().ToString("N"); File.WriteAllText(file, id); }
                return id;
            }
        }
    }
}
