/// <summary>
/// Builds the server endpoints by appending fixed paths to a root read from the RING_SERVER_URL
/// environment variable, or to a built-in default when it is unset.
/// </summary>
public class URL
{
    static string URL_ROOT = System.Environment.GetEnvironmentVariable("RING_SERVER_URL") ?? "http://203.0.113.10:50001/";
    static string GetServerTime_URL = "server_time/";
    static string PostGameEvent_URL = "app/event/";

    public static string GetServerTime
    {
        get
        {
            return URL_ROOT + GetServerTime_URL;
        }
    }

    public static string PostGameEvent
    {
        get
        {
            return URL_ROOT + PostGameEvent_URL;
        }
    }
    
}
