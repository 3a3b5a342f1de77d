// Stand-in for the Umeng analytics plug-in: records every call in Analytics.events as "Name,arg,…" (invariant culture).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Umeng
{
    public class Analytics
    {
        /// <summary>
        /// Calls only pile up in this list and nothing is sent anywhere, unlike the plug-in; the
        /// code shown never clears it.
        /// </summary>
        public static List<string> events = new List<string>();

        protected static void Record(params object[] parts)
        {
            string[] s = new string[parts.Length];
            for (int i = 0; i < parts.Length; i++) s[i] = Convert.ToString(parts[i], CultureInfo.InvariantCulture);
            events.Add(string.Join(",", s));
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Record("Start", appKey, channelId); }
        public static void SetLogEnabled(bool value) { Record("SetLogEnabled", value); }
    }

    public class GA : Analytics
    {
        public enum PaySource { Source10 = 10 }

        public static void StartLevel(string level) { Record("StartLevel", level); }
        public static void FinishLevel(string level) { Record("FinishLevel", level); }
        public static void FailLevel(string level) { Record("FailLevel", level); }
        public static void Pay(double cash, PaySource source, string item, int amount, double price) { Record("Pay", cash, source, item, amount, price); }
    }
}
