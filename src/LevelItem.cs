/*
 * One cell of the level-progress strip, whose only behaviour is showing or hiding its pass image.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelItem : MonoBehaviour
{
    public GameObject passImageGo;

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetImageActiveSelf(bool isShow)
    {
        passImageGo.SetActive(isShow);
    }
}
