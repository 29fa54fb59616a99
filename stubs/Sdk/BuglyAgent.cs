// Stand-in for the Tencent Bugly Unity plugin's BuglyAgent (crash reporting): the three calls the
// game makes only log; nothing is sent anywhere.
using UnityEngine;

public static class BuglyAgent
{
    public static void InitWithAppId(string appId)
    {
        Debug.Log("BuglyAgent.InitWithAppId " + appId);
    }

    public static void EnableExceptionHandler()
    {
        Debug.Log("BuglyAgent.EnableExceptionHandler");
    }

    public static void ReportException(string name, string message, string stackTrace)
    {
        Debug.Log("BuglyAgent.ReportException " + name + ": " + message);
    }
}
