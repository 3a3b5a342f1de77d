// Stand-in for the Unity engine: LayerMask (bit mask over the project's fixed layer table).
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] names = new string[32];

        /// <summary>
        /// Layer names come only from this fixed table, unlike Unity, where NameToLayer,
        /// LayerToName and GetMask read the project's layer settings.
        /// </summary>
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast";
            names[4] = "Water"; names[5] = "UI";
            names[8] = "IgnoreTankShell"; names[9] = "TankShell"; names[10] = "Tanks";
        }

        int mask;

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int v) { LayerMask m; m.mask = v; return m; }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < 32; i++) if (names[i] != null && names[i] == layerName) return i;
            return -1;
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0) m |= 1 << l;
            }
            return m;
        }
    }
}
