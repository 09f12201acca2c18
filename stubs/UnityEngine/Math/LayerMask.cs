// Stand-in for Unity's LayerMask over a fixed layer list: Unity's built-in layers plus the ones the scripts name.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        /// <summary>The project's layers by index (32 slots; empty = unused).</summary>
        static readonly string[] layers = BuildLayers();

        static string[] BuildLayers()
        {
            var l = new string[32];
            for (int i = 0; i < 32; i++) l[i] = "";
            l[0] = "Default"; l[1] = "TransparentFX"; l[2] = "Ignore Raycast"; l[4] = "Water"; l[5] = "UI";
            l[8] = "Ground"; l[9] = "Enemies"; l[10] = "Floor";
            return l;
        }

        int m_Mask;

        public int value { get => m_Mask; set => m_Mask = value; }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

        /// <summary>The layer index of a name, or -1 when no layer has that name.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(layers, layerName);
        }

        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? layers[layer] : "";

        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null) throw new ArgumentNullException(nameof(layerNames));
            int mask = 0;
            foreach (var n in layerNames)
            {
                int l = NameToLayer(n);
                if (l != -1) mask |= 1 << l;
            }
            return mask;
        }
    }
}
