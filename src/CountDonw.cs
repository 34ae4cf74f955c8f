/*
 * Runs a revive countdown each time the object is enabled. It drains an Image fill from full to
 * empty over `time` seconds and, once `showReviveTime` seconds have passed, asks the RevivelPanel
 * to show its continue button a single time.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CountDonw : MonoBehaviour
{
    [Header("复活1")]
    public Sprite _sprite1;

    [Header("复活2")]
    public Sprite _sprite2;

    public RevivelPanel revivePanel;

    private float totalTime;
    public float time = 3;
    public float showReviveTime = 2f;
    public Image image;

    void Start()
    {

    }

    void Update()
    {

    }

    private void OnEnable()
    {
        time = 3;
        totalTime = time;
        // The sprite is picked by whether ads are shown.
        GetComponent<Image>().sprite = Launch.isShowAD ? _sprite2 : _sprite1;
        StartCoroutine(CountDown());

    }

    IEnumerator CountDown()
    {
        // Keeps ShowContinueBtn from being called again on later frames.
        bool isTrigger = false;

        while (time > 0)
        {
            time -= Time.deltaTime;
            image.fillAmount = time / totalTime;
            // With time 3 and showReviveTime 2, this fires when time falls to 1, i.e. at a fill of
            // one third.
            if (totalTime - time >= showReviveTime && !isTrigger)
            {
                isTrigger = true;
                revivePanel.ShowContinueBtn();
            }
            yield return null;
        }

        // Resets the fill for the next time the countdown is enabled.
        image.fillAmount = 1;
    }
}
