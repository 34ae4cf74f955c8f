/*
 * Revive panel: hides its continue button on every enable until CountDonw calls ShowContinueBtn,
 * and swaps itself for the restart panel when asked.
 */
using UnityEngine;

public class RevivelPanel : MonoBehaviour
{
    [Header("跳过按钮")]
    public GameObject continueBtn;

    [Header("重新开始界面")]
    public GameObject restartGamePanel;

    void Start()
    {

    }

    private void OnEnable()
    {
        // Resets the button each time the panel opens, so it waits for the countdown again.
        continueBtn.SetActive(false);
    }
    void Update()
    {
    }

    public void ShowContinueBtn()
    {
        continueBtn.SetActive(true);
    }

    public void ShowRestartPanel()
    {
        restartGamePanel.SetActive(true);
        // The restart panel is shown before this panel hides itself.
        gameObject.SetActive(false);
    }
}
