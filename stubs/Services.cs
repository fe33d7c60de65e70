// Stand-ins for the services that the game talks to, each printing what it is asked:
// Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and Analytics
// (UnityEngine.Analytics), the Supersonic rewarded-video SDK and the Kongregate API.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    /// <summary>The local user authenticates; each board keeps its best reported score.</summary>
    public static class Social
    {
        public static readonly Dictionary<string, long> boards = new Dictionary<string, long>();
        public static ILocalUser localUser { get; } = new LocalUser();

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("Social: local user authenticated");
                callback(true);
            }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social.ReportScore " + score + " to " + board);
            boards[board] = Math.Max(score, boards.GetValueOrDefault(board));
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Social leaderboards: " + string.Join(", ", boards.Select(b => b.Key + " " + b.Value)));
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("Analytics.CustomEvent " + customEventName + " " + string.Join(", ", eventData.Select(d => d.Key + "=" + d.Value)));
        }
    }
}

/// <summary>A rewarded video is always available; showing one rewards its placement at once.</summary>
public class Supersonic
{
    public static Supersonic Agent { get; } = new Supersonic();

    public bool isRewardedVideoAvailable() => true;

    public void showRewardedVideo(string placementName)
    {
        Console.WriteLine("Supersonic: rewarded video " + placementName + " shown");
        SupersonicEvents.Rewarded(new SupersonicPlacement(placementName));
    }
}

public static class SupersonicEvents
{
    public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;

    internal static void Rewarded(SupersonicPlacement placement) => onRewardedVideoAdRewardedEvent?.Invoke(placement);
}

public class SupersonicPlacement
{
    readonly string name;

    public SupersonicPlacement(string name)
    {
        this.name = name;
    }

    public string getPlacementName() => name;
}

/// <summary>Keeps the submitted value per statistic.</summary>
public static class KongregateAPI
{
    public static readonly Dictionary<string, int> stats = new Dictionary<string, int>();

    public static void Submit(string statistic, int value)
    {
        Console.WriteLine("Kongregate: " + statistic + " " + value);
        stats[statistic] = value;
    }
}
