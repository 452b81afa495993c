// Stand-in for a running Steam client and its user stats: achievements are set, then stored and
// reported by StoreStats. No connection to any server.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamUserStats
    {
        static readonly HashSet<string> set = new HashSet<string>(), stored = new HashSet<string>();

        public static bool SetAchievement(string name)
        {
            set.Add(name);
            return true;
        }

        public static bool StoreStats()
        {
            foreach (string name in set)
            {
                if (stored.Add(name))
                {
                    Engine.Output.WriteLine("achievement stored: " + name);
                }
            }
            return true;
        }

        public static bool GetAchievement(string name, out bool achieved)
        {
            achieved = stored.Contains(name);
            return true;
        }

        internal static void Clear()
        {
            set.Clear();
            stored.Clear();
        }
    }
}

/// <summary>Stand-in for the Steam client wrapper: the client is taken to be running.</summary>
public class SteamManager
{
    public static bool Initialized => true;
}
