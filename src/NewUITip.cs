/*
 * A UI window tagged with a tip id that carries a Params value. It notifies listeners such as
 * MessageTip whenever SetParam stores a new one. Its prefabs load from Resources under a fixed UI
 * folder.
 */
using UnityEngine;

public class NewUITip : AbstractUIWindow
{
    [SerializeField]
    public UITipId tip;
    public Params.Params mParam;

    private static readonly string folder = "prefab/UI/";

    /// <summary>
    /// 获取prefab 通过prefab名字
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public new static GameObject GetPrefab(string path)
    {
        // Hides the base GetPrefab; a name `X` loads the Resources path "prefab/UI/X".
        return Resources.Load<GameObject>(folder + path);
    }

    public event System.Action<Params.Params> onParamChange;

    public void SetParam(Params.Params param)
    {
        mParam = param;
        // The null check skips raising the event when nothing has subscribed.
        if (onParamChange != null)
        {
            onParamChange(mParam);
        }
    }
}
