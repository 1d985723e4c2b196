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

        // Sets a shown value; a change of what is shown prints "name: text".
        public static void change<T>(ref T field, T value, Component owner, Func<T, string> text)
        {
            string before = text(field);
            string after = text(value);
            field = value;
            if (before != after)
            {
                show(owner.gameObject.name + ": " + after);
            }
        }

        public static string number(float value)
        {
            return value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string name(Object value)
        {
            return value == null ? "none" : value.name;
        }
    }
}
