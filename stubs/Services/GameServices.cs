// Stand-in for the achievements and leaderboards service (no network here): keeps what is reported and lists it
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
    public static class GameServices
    {
        static readonly List<string> unlocked = new List<string>();
        static readonly Dictionary<string, int> steps = new Dictionary<string, int>();
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void Unlock(string id)
        {
            Debug.Log("Achievement unlocked: " + id);
            if (!unlocked.Contains(id))
                unlocked.Add(id);
        }

        public static void Increment(string id, int count)
        {
            Debug.Log("Achievement progress: " + id + " +" + count);
            int done;
            steps.TryGetValue(id, out done);
            steps[id] = done + count;
        }

        public static void PostScore(string leaderboardId, long score)
        {
            Debug.Log("Leaderboard score: " + leaderboardId + " " + score);
            scores[leaderboardId] = score;
        }

        /// <summary>
        /// Only writes one log line of what was reported, where an achievements service on a device
        /// opens its own screen.
        /// </summary>
        public static void ShowAchievements()
        {
            var lines = new List<string>();
            foreach (string id in unlocked)
                lines.Add(id + " unlocked");
            foreach (var step in steps)
                lines.Add(step.Key + " " + step.Value + " steps");
            foreach (var score in scores)
                lines.Add(score.Key + " score " + score.Value);
            Debug.Log("Achievements screen: " + (lines.Count == 0 ? "nothing reported" : string.Join("; ", lines)));
        }
    }
}
