using UnityEngine;

/// <summary>
/// The UIWindowID tells which window this is.
/// </summary>
public class NewUIWindow : AbstractUIWindow
{
    [SerializeField]
    public UIWindowID window;

    /// <summary>
    /// Instantiates the prefab at path and mounts the copy under its own id.
    /// </summary>
    public static NewUIWindow Create(string path)
    {
        GameObject go = Instantiate(GetPrefab(path));
        NewUIWindow w = go.GetComponent<NewUIWindow>();
        UIWindowMount.Mount(w.window, w);
        return w;
    }
}
