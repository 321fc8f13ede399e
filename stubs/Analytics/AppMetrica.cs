// Stand-in for the AppMetrica analytics service: it prints each call, with its parameters, on one line.
using System;
using System.Collections.Generic;
using System.Linq;

public class AppMetrica
{
    public static readonly AppMetrica Instance = new AppMetrica();

    public void ReportEvent(string name, Dictionary<string, object> parameters)
    {
        Console.WriteLine("AppMetrica event " + name + ": " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }

    public void SetUserProfileID(string id)
    {
        Console.WriteLine("AppMetrica user profile " + id);
    }
}
