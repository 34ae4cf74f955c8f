using System;
using System.Collections.Generic;
using UnityEngine;
public class AdControl : MonoBehaviour {
    public static AdControl Instance = null;
    public static bool isOppo;

    public enum EventCode {
        revive=1,
        freeJewel,//免费抽奖
        freeJewelSkin,
        doubleAward
    };
    public Action<bool> revive;//复活
    Dictionary<int,Action<bool>> mAdDic=new Dictionary<int, Action<bool>>();
    EventDictionary<AdControl.EventCode,bool> mEventDic;
	// Use this for initialization
    public void Awake(){
		Instance = this;
    }
    public void Start(){
        Debug.Log("Start");
    }
    public void ShowAd(AdLocation location,Action<bool> callback=null){
        #if UNITY_EDITOR

        #elif UNITY_ANDROID
            Debug.LogError("AdLocation"+(int)location);
			AndroidUtil.Instance.sendAD((int)location);
        #endif
    }
    public void HideAd(){
        #if UNITY_EDITOR
        
        #elif UNITY_ANDROID
		    AndroidUtil.Instance.UtilMethodVoidNoParam("HideAd");
        #endif
    }
    /// <summary>
    /// 得到安卓返回的值action+','+value
    /// </summary>
    /// <param name="result"></param>
    public void AndroidCallBack(string result){
		string[] ResultArr = result.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
		string cbID = ResultArr[0];
		string isSuccess = ResultArr[1];
		int cbId_int = int.Parse(cbID);
		bool isSuccess_b=isSuccess=="1";
		Debug.LogError("AndroidCallBcak cbID "+cbID +"isSuccess  "+isSuccess_b);
        switch(cbId_int){
            case (int)EventCode.revive:
                eventDic.Execute(EventCode.revive,isSuccess_b);
                break;
            case (int)EventCode.freeJewel:
                eventDic.Execute(EventCode.freeJewel,isSuccess_b);
                break;
             case (int)EventCode.freeJewelSkin:
                eventDic.Execute(EventCode.freeJewelSkin,isSuccess_b);
                break;
             case (int)EventCode.doubleAward:
                eventDic.Execute(EventCode.doubleAward,isSuccess_b);
                break;
        }
    }
    public EventDictionary<AdControl.EventCode,bool> eventDic{
        get{
            if( mEventDic == null ){
				mEventDic = EventDictionary<AdControl.EventCode,bool>.Create();
			}
			return mEventDic;
        }
    }
}
