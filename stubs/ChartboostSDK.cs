// Stand-in for the Chartboost ads SDK (ChartboostSDK): it shows no ad, it logs and records what it
// was asked.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() { return name; }

        public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
        public static readonly CBLocation LevelStart = new CBLocation("Level Start");
        public static readonly CBLocation Pause = new CBLocation("Pause");
    }

    public static class Chartboost
    {
        /// <summary>What was asked, in order, as "cacheInterstitial Main Menu".</summary>
        public static readonly List<string> Asked = new List<string>();

        public static void cacheInterstitial(CBLocation location) { Ask("cacheInterstitial " + location); }
        public static void showInterstitial(CBLocation location) { Ask("showInterstitial " + location); }

        static void Ask(string call)
        {
            Asked.Add(call);
            Debug.Log("Chartboost: " + call);
        }
    }
}
