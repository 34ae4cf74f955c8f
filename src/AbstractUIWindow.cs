using UnityEngine;

/// <summary>
/// Base of every window, dialog and tip: Show and Hide switch its object on and off.
/// </summary>
public class AbstractUIWindow : MonoBehaviour
{
    public GameObject getGameObject
    {
        get
        {
            return gameObject;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 获取prefab 通过prefab名字
    /// </summary>
    public static GameObject GetPrefab(string path)
    {
        return Resources.Load<GameObject>(path);
    }
}
