// Stand-in for the analytics service (no network here): logs each event it is handed
using UnityEngine;

namespace Services
{
    public static class AnalyticsService
    {
        public static void Send(string eventName, int level)
        {
            Debug.Log("Analytics: " + eventName + " level " + level);
        }
    }
}
