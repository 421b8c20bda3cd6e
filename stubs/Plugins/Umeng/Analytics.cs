// Stand-in for the Umeng analytics SDK: logs each event.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void Event(string eventId, string label)
        {
            // Only logs here; the Umeng SDK sends the event.
            Debug.Log("Umeng event " + eventId + ": " + label);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes, int value = 0)
        {
            Debug.Log("Umeng event " + eventId + ": " + string.Join(",", attributes.Select(kv => kv.Key + "=" + kv.Value)) + " value=" + value);
        }
    }
}
