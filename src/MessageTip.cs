/*
 * Text of the jewel-reward tip. It caches its NewUITip in Awake and, while enabled, subscribes to
 * the tip's parameter change so each new parameter rewrites the reward line with its integer
 * amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageTip : MonoBehaviour
{
    [Header("奖励钻石数量")]
    public Text _jewelText;
    private NewUITip tip;

    #region Unity生命周期
    void Awake()
    {
        // Must run before OnEnable subscribes to the tip's event.
        tip = GetComponent<NewUITip>();
    }

    private void UpdateInfo(Params.Params param)
    {
        // A null parameter leaves the old text in place.
        if (param != null)
        {
            Debug.LogError("GetInt  " + param.GetInt());
            _jewelText.text = "获得" + param.GetInt() + "钻石！";
        }
    }

    void Start()
    {

    }

    void OnEnable()
    {
        tip.onParamChange += cb_updateParam;

    }
    void OnDisable()
    {
        tip.onParamChange -= cb_updateParam;
    }

    void Update()
    {

    }

    #endregion Unity生命周期

    #region 回调
    private void cb_updateParam(Params.Params p)
    {
        UpdateInfo(p);
    }
    #endregion

    #region 外部事件
    //免费钻石
    public void HandleOnClick()
    {
        // Closing just hides the object; the subscription ends in OnDisable.
        gameObject.SetActive(false);
    }
    #endregion
}
