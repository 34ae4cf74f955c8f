/*
 * Sends HTTP requests as coroutines with Unity's WWW class and hands the response text to a
 * callback. Update acts as a test trigger: G fetches the server time and P posts a game event, and
 * each logs the reply. WebPost sends a fixed set of event fields as a form, and WebGet issues a
 * plain GET. Both yield until the request finishes and call the callback only when no error is
 * reported, so on failure the caller hears nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;

public class WebManager:MonoBehaviour
{
    #region Single
    // Use this for initialization
    
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            StartCoroutine(WebGet(URL.GetServerTime, (string str) =>
            {
                Debug.LogError("callback str : " + str);
            }));
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            StartCoroutine(WebPost(URL.PostGameEvent, "1", (string str) =>
            {
                Debug.LogError("URL.PostGameEvent is : " + URL.PostGameEvent);
                Debug.LogError("callback str : " + str);
            }));
        }
    }


    #endregion


     //POST
    public IEnumerator WebPost(string url, string data, System.Action<string> cb)
    {
        JObject json = new JObject(); 
        json["app_type"] = "app_type";
        json["os"] = "android";
        json["cellphone_type"] = "android_type";
        json["brand"] = "xiaomi";
        json["imei"] = "123456789012345";
        json["imsi"] = "IMSI";
        json["ver"] = "1.0";
        json["game_ver"] = "1.0";
        json["visitor_id"] = "3";
        json["session_id"] = "YOUR_SESSION_ID";
        json["game_id"] = "1";
        json["event"] = "click_ad";
        json["property"] = string.Empty;
        json["value"] = string.Empty;
        json["event_id"] = string.Empty;


        WWWForm form = new WWWForm();
        form.AddField("app_type", "app_type");
        form.AddField("os", "android");
        form.AddField("cellphone_type", "android_type");
        form.AddField("brand", "xiaomi");
        form.AddField("imei", "123456789012345");
        form.AddField("imsi", "IMSI");
        form.AddField("ver", "1.0");
        form.AddField("game_ver", "1.0");
        form.AddField("visitor_id", "3");
        form.AddField("session_id", "YOUR_SESSION_ID");
        form.AddField("game_id", "1");
        form.AddField("event", "click_ad");
        form.AddField("property", string.Empty);
        form.AddField("value", string.Empty );
        form.AddField("event_id", string.Empty);

        // The JObject holds the same fields as the form and is used here for the log line; the
        // request itself carries the form.
        Debug.LogError("发送数据为：" + json.ToString());
        // Passing a form makes WWW send a POST with the fields form-encoded.
        WWW www = new WWW(url, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
            string content = "网络错误，请检查！";
            Debug.Log("链接显示：：：" + content); 
        }
        else
        {

            Debug.Log("request ok :" + www.text);
            // cb is called without a null check, so callers must pass one.
            cb(www.text);

        }
    }
	
	 //GET
    public IEnumerator WebGet(string url, System.Action<string> cb)
    {
        WWW getData = new WWW(url);
        // Yielding the WWW object suspends the coroutine until the download completes or fails.
        yield return getData;
        if (getData.error != null)
        {
            Debug.Log(getData.error);
        }
        else
        {
            Debug.Log(getData.text);
            cb(getData.text);
        }
    }


}
