/*
 * Gathers what every test file imports with using static: fresh and restart to begin a run, send
 * for text commands, read-only shortcuts to the stats objects under h.script, message and said for
 * system texts, and slot and mob for setting up a case. The assembly attribute turns off xUnit's
 * parallel runs, since all tests share static state, one prefs file and the console.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host's scene as a run of the host does; restart() is the next run, which reads back
/// what the last one saved to PlayerPrefs.txt.
/// </summary>
public static class game
{
    /// <summary>
    /// Holds the console output of the current run, the stubs' screen lines included; each restart
    /// replaces it, so Contains checks see only lines since then.
    /// </summary>
    public static StringWriter screen;

    public static world w { get { return h.script._world; } }
    public static all_stats all { get { return h.script._all_stats; } }
    public static player_stats ps { get { return h.script._player_stats; } }
    public static inven_stats inv { get { return h.script._inven_stats; } }
    public static quest_stats q { get { return h.script._quest; } }
    public static store_stats st { get { return h.script._store; } }

    public static void fresh()
    {
        File.Delete("PlayerPrefs.txt");
        restart();
    }

    public static void restart()
    {
        // Clearing the stub's prefs dictionary makes its next load() read PlayerPrefs.txt again,
        // and clearing the singleton's instance drops the old object, so a restart starts from
        // what was saved and nothing else.
        typeof(SecurityPlayerPrefs).GetField("prefs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(singletone).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        screen = new StringWriter();
        // The new writer is in place before start so that every line of this run is captured.
        Console.SetOut(screen);
        Program.start();
    }

    public static void send(string line)
    {
        Program.run(line);
    }

    // The system message shown since the last call.
    public static string message()
    {
        // Reading clears the text, so two checks in a row never see the same message.
        string text = w.text_system.text;
        w.text_system.text = "";
        return text;
    }

    public static string said(int a)
    {
        return w.systemtext_arr[a];
    }

    public static void slot(int a, int item, int num, int locked = 0)
    {
        // The slot is marked used and filled in place; locked defaults to 0, so a slot set this
        // way is unlocked unless asked.
        inven_stats.inven s = inv.inven_arr[a];
        s.stats = 1;
        s.item = item;
        s.item_num = num;
        s.Lock_item = locked;
    }

    public static object_mob_script mob(int a)
    {
        // Looks the mob up by its scene name, for example mob(45) finds "mob_45".
        return scene.objects["mob_" + a].GetComponent<object_mob_script>();
    }
}
