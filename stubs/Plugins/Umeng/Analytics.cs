// Stand-in for the Umeng analytics SDK: records each event (for tests) and logs it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<(string EventId, string Label, Dictionary<string, string> Attributes, int Value)> Events =
            new List<(string, string, Dictionary<string, string>, int)>();

        public static void Event(string eventId, string label)
        {
            Record(eventId, label, null, 0);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Record(eventId, null, attributes, 0);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
        {
            Record(eventId, null, attributes, value);
        }

        static void Record(string eventId, string label, Dictionary<string, string> attributes, int value)
        {
            Events.Add((eventId, label, attributes, value));
            string detail = attributes == null ? label : string.Join(",", attributes.Select(kv => kv.Key + "=" + kv.Value)) + " value=" + value;
            Debug.Log("Umeng event " + eventId + ": " + detail);
        }
    }
}
