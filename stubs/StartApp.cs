// Stand-in for the StartApp ads SDK (StartApp): it shows nothing, it logs and records what it was
// asked.
using System.Collections.Generic;
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        /// <summary>What was asked, in order: "init", "showSplash".</summary>
        public static readonly List<string> Asked = new List<string>();

        public static void init() { Ask("init"); }
        public static void showSplash() { Ask("showSplash"); }

        static void Ask(string call)
        {
            Asked.Add(call);
            Debug.Log("StartApp: " + call);
        }
    }
}
