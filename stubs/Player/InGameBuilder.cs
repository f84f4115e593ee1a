// Stand-in for the engine's InGame scene file and its cut scene prefabs.
using UnityEngine;

namespace Player
{
    public static class InGameBuilder
    {
        public static void Build()
        {
        }

        public static void RegisterResources()
        {
        }
    }
}
