/*
 * Tip panel showing a bought or obtained skin's sprite. While enabled it listens to its NewUITip's
 * onParamChange and copies the sprite from each non-null Params into skinSprite. HandleOnClick
 * hides the panel, which also unsubscribes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : MonoBehaviour
{

    [Header("购买/获得皮肤图片")]
    public Image skinSprite;
    NewUITip tip;
    void Awake()
    {
        tip = GetComponent<NewUITip>();
    }

    void UpdateInfo(Params.Params param)
    {
        if(param != null)
        {
            Debug.LogError("GetSprite  " + param.GetSprite().name);
            skinSprite.sprite = param.GetSprite();
        }
    }

    private void Start()
    {
        
    }

    private void OnEnable()
    {
        tip.onParamChange += cb_updateParam;
    }

    private void OnDisable()
    {
        tip.onParamChange -= cb_updateParam;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void cb_updateParam(Params.Params p)
    {
        UpdateInfo(p);
    }

    public void HandleOnClick()
    {
        this.gameObject.SetActive(false);
    } 
}
