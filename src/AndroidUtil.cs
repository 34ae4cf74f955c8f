/*
 * Wraps calls into the Java class com.util.UtilAPI through one lazily created shared instance. The
 * constructor looks up the class and asks its static Instance method for an object; the helpers
 * then invoke named Java methods on that object and catch every exception, so a failed call
 * returns the caller's default value or writes a log line instead of throwing. The exit, vibration
 * and ad requests are thin wrappers over these helpers.
 */
using System;
using UnityEngine;
using XPlugin;
public class AndroidUtil {

    private AndroidJavaClass util_class;
    private AndroidJavaObject util_object;
    
    private static AndroidUtil sInstance = null;

    public AndroidUtil()
    {
        try
        {
            // If either lookup throws, the exception is swallowed and the fields stay null; later
            // calls then fail inside the helpers' try blocks and fall back to their defaults.
            util_class = new AndroidJavaClass("com.util.UtilAPI");
            util_object = util_class.CallStatic<AndroidJavaObject>("Instance"); 
        }
        catch (System.Exception e)
        {
            
        }

    }
    public static AndroidUtil Instance{
        get{
            if (sInstance == null) {
                sInstance = new AndroidUtil();
            }
            return sInstance;
        }
    }

    private T UtilStaticMethod<T>(T defaultValue,string method, params object[] args)
    {
        T result = defaultValue;
        try
        {
            result = util_class.CallStatic<T>(method, args);
        }
        catch (System.Exception e)
        {
            result = defaultValue;
        }

        return result;
    }
    private T UtilMethod<T>(T defaultValue, string method, params object[] args)
    {
        T result = defaultValue;
        try
        {
            result = util_object.Call<T>(method, args);
        }
        catch (System.Exception e)
        {
            result = defaultValue;
        }

        return result;
    }
    public void UtilMethodVoid(string method, params object[] args)
    {
        try
        {
            util_object.Call(method, args);
        }
        catch (System.Exception e)
        {
            Debugger.Log(e.Message + ", method:" + method);
        }
    }
    public void UtilMethodVoidNoParam(string method){
        try
        {
            util_object.Call(method);
        }
        catch (System.Exception e)
        {
            Debugger.Log(e.Message + ", method:" + method);
        }
    }
	//退出游戏
	public int OnExit()
	{
        UnityEngine.Debug.LogError("ExitGame");
		return UtilMethod<int>(0,"ExitGame");
	}

	//开始震动
	public void OnVibrate(int millisecond)
	{
		UtilMethodVoid("Vibrate", millisecond);
	}

    public void sendAD(int adId)
    {
        // The returned int is discarded, so a failed call goes unnoticed here.
        UtilMethod<int>(0, "sendAD", adId);
    }

}
