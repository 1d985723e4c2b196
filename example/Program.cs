/*
 * Runs the scene as a console loop: start once, then run for every line until ReadLine returns
 * null, then quit. This order means every object gets its start messages before the first command,
 * and OnApplicationQuit after the last. A bad line only prints an error, so the loop carries on.
 */
using System;
using UnityEngine;

/// <summary>
/// The host: loads the scene, sends Awake, OnEnable and Start, then sends each input line
/// `<object> <method> [number | object]` with SendMessage, and OnApplicationQuit at the end.
/// </summary>
public class Program
{
    public static void Main()
    {
        start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            run(line);
        }
        quit();
    }

    public static void start()
    {
        // load fills scene.objects, which send_all walks; before load that dictionary is null.
        scene.load();
        // Each message reaches every object before the next one is sent, so h.Awake has set
        // h.script before world.Start reads it.
        foreach (string method in new[] { "Awake", "OnEnable", "Start" })
        {
            send_all(method);
        }
    }

    public static void quit()
    {
        send_all("OnApplicationQuit");
    }

    static void send_all(string method)
    {
        foreach (GameObject obj in scene.objects.Values)
        {
            obj.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
        }
    }

    // A number goes as an int, an object's name as its Collider2D.
    public static void run(string line)
    {
        // RemoveEmptyEntries makes "world  sound_play 2", with a double space, still three words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        object value = null;
        int number;
        if (words.Length < 2 || words.Length > 3)
        {
            Console.WriteLine("error: a line is <object> <method> [number | object]");
            return;
        }
        GameObject target = GameObject.Find(words[0]);
        if (target == null)
        {
            Console.WriteLine("error: no object " + words[0]);
            return;
        }
        if (words.Length == 3)
        {
            GameObject other = GameObject.Find(words[2]);
            // The number test comes first, so a word such as "2" is always sent as the int 2, even
            // if an object has that name.
            if (int.TryParse(words[2], out number))
            {
                value = number;
            }
            else if (other != null)
            {
                value = other.GetComponent<Collider2D>();
            }
            else
            {
                Console.WriteLine("error: no object " + words[2]);
                return;
            }
        }
        try
        {
            // For a two-word line value is still null, so the method is called with no argument.
            target.SendMessage(words[1], value);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + words[1] + ": " + e.Message);
        }
    }
}
