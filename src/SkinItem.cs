/*
 * One skin tile: it shows the skin's icon and price, toggles its selected look, and on click
 * either switches to an owned skin or tries to buy it with jewels. Skin data and ownership come
 * from SkinMgr keyed by index, a one-based skin id, while SkinGroup's list position is index minus
 * one. Successful actions also swap the shown car model through SkinSys.
 */
using UnityEngine;
using UnityEngine.UI;
public class SkinItem : MonoBehaviour {

    [Header("皮肤Icon")]
    public Image skinIcon;

    [Header("选中图标")]
    public GameObject selectImage;

    [Header("状态背景")]
    public Image stateImage;

    [Header("需要购买图标")]
    public GameObject priceGo;

    [Header("蒙板")]
    public GameObject mask;

    [Header("价格")]
    public Text price;

    public int index;

    [Header("正常背景精灵")]
    public Sprite normolSp;

    [Header("选中背景精灵")]
    public Sprite slectSp;


    [HideInInspector]
    public SkinGroup skinGroup;
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnEnable()
    {
        

    }

    private void OnDisable()
    {
    }

    public void selectRefresh(bool isSelect)
    {
        selectImage.SetActive(isSelect);
        stateImage.sprite = isSelect ? slectSp : normolSp;
    }

    public void ClickSelect()
    {
        Debug.LogError("bbbbbbbb");
        SkinItemInfo skinItemInfo = SkinMgr.Instance.GetSkinItemInfo(index);
        // Owned skin: make it current, move the group highlight, swap the model, then redraw.
        // refresh resets the state sprite to normal, so selectRefresh(true) must come after it.
        if (SkinMgr.Instance.isOwnSkin(index))
        {
            SkinMgr.Instance.SwitchSkin(index);
            skinGroup.SelectItem(index - 1);
            SkinSys.Instance.SetSkinComponent(index);
            refresh();
            selectRefresh(true);
            return;
        }
        else
        {

            // Only jewel-priced skins are bought here; clicking an unowned vedio or level skin
            // does nothing.
            if (skinItemInfo.getType == SkinType.jewel)
            {
                // The callback reports whether payment went through; on success the skin is marked
                // bought, the buy tip shows this tile's icon, and the tile drops its mask and
                // price badge.
                ExpendMgr.Instance.Buy(skinItemInfo.price, (isSuccess) =>
                {
                    if (isSuccess)
                        {
                            Debug.LogError("购买成功");
                            SkinSys.Instance.SetSkinComponent(index);
                            SkinMgr.Instance.BuySkin(index);
                        UIMgr.Instance.ShowTip(UITipId.buy, Params.Factory.Create(skinIcon.sprite));
                            skinGroup.SelectItem(index - 1);
                            selectRefresh(true);
                            mask.SetActive(false);
                            priceGo.SetActive(false);
                        }
                        else
                        {
                        UIMgr.Instance.ShowTip(UITipId.jewel, null);
                        Debug.LogError("金币不够");
                        }
                });
            }
        }
    }

    public void SkinVideoCallBack()
    {
        int num = SkinMgr.Instance.GetSkinVedioNum(index);
        Debug.LogError("SkinVideoCallBack + num " + num);
        // The video count is added to only when it is already above zero; refresh then redraws and
        // hides price and mask if the skin is now owned.
        if (num > 0)
        {
            SkinMgr.Instance.AddSkinVedioNum(index, null);
        }
        refresh();
    }


    public void refresh()
    {
        // refresh only hides price and mask, never shows them, so an owned tile stays unlocked and
        // an unowned one keeps the prefab's state.
        if(SkinMgr.Instance.isOwnSkin(index))
        {
            priceGo.SetActive(false);
            mask.SetActive(false);
        }
        SkinItemInfo skinItemInfo = SkinMgr.Instance.GetSkinItemInfo(index);
        //获得皮肤
        skinIcon.sprite = Launch.Instance._skinImageConfig.GetSkinIcon(skinItemInfo.itemName);

        //状态
        stateImage.sprite = normolSp;
        price.text = skinItemInfo.price + "";
    }
}
