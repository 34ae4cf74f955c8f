using System;

/// <summary>
/// Pays prices in gems through GoldMgr.
/// </summary>
public class ExpendMgr
{
    static ExpendMgr _instance;
    public static ExpendMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ExpendMgr();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The callback is told whether the price was paid.
    /// </summary>
    public void Buy(int price, Action<bool> cb)
    {
        bool isSuccess = GoldMgr.Instance.SpendGold(price);
        if (cb != null)
        {
            cb(isSuccess);
        }
    }
}
