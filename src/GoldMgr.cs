/*
 * Lazily created singleton holding the player's coin count, persisted in PlayerPrefs under
 * Key_GoldCount. Init must run first to load the saved value; otherwise coin starts at zero and
 * the next AddGold overwrites the stored total.
 */
using UnityEngine;

public class GoldMgr
{
    static GoldMgr _instance;
    public static GoldMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GoldMgr();
            }
            return _instance;
        }
    }

    readonly string Key_GoldCount = "Key_GoldCount";

    int coin;

    public int GetCoin
    {
        get { return coin; }
    }
    public void Init()
    {
        coin = PlayerPrefs.GetInt(Key_GoldCount, 0);
    }

    public void AddGold(int gold)
    {
        coin += gold;
        PlayerPrefs.SetInt(Key_GoldCount, coin);
    }

    public bool SpendGold(int gold)
    {
        // Spending exactly the balance is allowed: coin 50, gold 50 passes and leaves zero.
        if (coin < gold)
        {
            return false;
        }
        // Goes through AddGold with a negative amount so the new balance is saved as well.
        AddGold(-gold);
        return true;
    }
}
