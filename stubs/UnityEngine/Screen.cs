// Stand-in for Unity's renderer and speaker: once the scene is loaded, each change on screen prints one line.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        public static bool loaded;

        public static void show(string line)
        {
            if (loaded)
            {
                Console.WriteLine(line);
            }
        }
    }
}
