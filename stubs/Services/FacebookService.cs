// Stand-in for the Facebook sign-in (no network here): there is no account, so the player stays logged out
using System.Collections;
using UnityEngine;

namespace Services
{
    public static class FacebookService
    {
        public static bool IsLoggedIn()
        {
            Debug.Log("Facebook: logged in? no");
            return false;
        }

        public static IEnumerator LogIn()
        {
            Debug.Log("Facebook: log in asked, no account here, still logged out");
            yield break;
        }

        public static void LogOut()
        {
            Debug.Log("Facebook: log out");
        }
    }
}
