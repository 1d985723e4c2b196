/*
 * A lazily created single instance holding global settings and the last play time.
 * Check_lasttime_GM saves the current time as whole seconds since a fixed epoch, and Check_time_GM
 * compares the saved value with now to set the world Interval, clamped to 0..100000.
 */
using UnityEngine;
using System;

public class singletone
{
    private static singletone instance = null;

    public int lang_num;
    public int first_time;
    public int ending_complete;
    public int BGM_onoff;
    public int effect_sound_onoff;
    public int BGM_num;
    public int On_tutorial;
    public long Lastplaytime;
    public int update_exchange;

    /// <summary>
    /// The private constructor leaves Instance as the only way to get an object.
    /// </summary>
    private singletone() { }

    public static singletone Instance
    {
        get
        {
            // Created on first access; every later access returns that same object.
            if (instance == null)
            {
                instance = new singletone();
            }
            return instance;
        }
    }

    /// <summary>
    /// The value goes both into Lastplaytime and into the prefs as a string.
    /// </summary>
    public void Check_lasttime_GM()//마지막 플레이한 시간
    {
        TimeSpan nowDate = DateTime.Now - new System.DateTime(2017, 1, 1, 0, 0, 0);
        Lastplaytime = (int)nowDate.TotalSeconds;
        SecurityPlayerPrefs.SetString("Last_playtime_GM", Lastplaytime.ToString());
        SecurityPlayerPrefs.Save();
    }
    //gameover 했을 때 실제시간에서 지나간 시간 물고기 잡기 이벤트가 끝났는지 아닌지 체크
    public void Check_time_GM()
    {
        TimeSpan nowDate = DateTime.Now - new System.DateTime(2017, 1, 1, 0, 0, 0);
        long _now_playtime = (int)nowDate.TotalSeconds;
        // A missing key reads as "0", which is treated as no previous session and gives an
        // Interval of 0.
        Lastplaytime = long.Parse(SecurityPlayerPrefs.GetString("Last_playtime_GM", "0"));
        if (Lastplaytime.Equals(0L))
        {
            h.script._world.Interval = 0;
        }
        else
        {
            // Elapsed seconds are clamped, so 150000 becomes 100000 and a negative gap from a
            // clock set back becomes 0.
            h.script._world.Interval = (_now_playtime - Lastplaytime);
            //10만초 이상은 10만초
            if (h.script._world.Interval > 100000)
            {
                h.script._world.Interval = 100000;
            }
            if (h.script._world.Interval < 0)
            {
                h.script._world.Interval = 0;
            }
        }
    }
}
