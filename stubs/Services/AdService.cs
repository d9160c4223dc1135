// Stand-in for the video ad network (no network here): a video is always ready and every view finishes
using System;
using UnityEngine;

namespace Services
{
    public static class AdService
    {
        public static bool IsReady()
        {
            Debug.Log("Ads: is a video ready? yes");
            return true;
        }

        public static void Show(string placement, Action<bool> finished)
        {
            Debug.Log("Ads: video shown (" + placement + "), view finished");
            finished(true);
        }
    }
}
