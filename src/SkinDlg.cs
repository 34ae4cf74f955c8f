/*
 * Skin dialog whose jewel count is rewritten from GoldMgr every frame and which closes by hiding
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinDlg : MonoBehaviour
{
    public Text _jewelText;

    void Start()
    {

    }

    void Update()
    {
        // Refreshing each frame keeps the count current after any purchase without a callback.
        Refresh();
    }


    #region 对UI的响应
    public void Btn_OnExitClick()
    {
        gameObject.SetActive(false);
    }
    #endregion 

    private void Refresh()
    {
        _jewelText.text = GoldMgr.Instance.GetCoin.ToString();
    }
}
