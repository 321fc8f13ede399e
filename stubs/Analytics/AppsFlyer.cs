// Stand-in for the AppsFlyer analytics service: it prints each call, with its parameters, on one line.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Console.WriteLine("AppsFlyer key " + key);
    }

    public static void setAppID(string appId)
    {
        Console.WriteLine("AppsFlyer app id " + appId);
    }

    public static void init(string key, string callbackObject)
    {
        Console.WriteLine("AppsFlyer init " + key + " " + callbackObject);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Console.WriteLine("AppsFlyer event " + eventName + ": " + string.Join(", ", eventValues.Select(p => p.Key + "=" + p.Value)));
    }
}
