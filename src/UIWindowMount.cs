/*
 * Holds windows under one parent transform, keyed by UIWindowID, through a static instance set in
 * the constructor. MountWindow registers a window once and resets its local position, scale and
 * rotation. ChangeWindows creates a missing window from its mWindowsPath name, then shows the
 * requested window and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWindowMount : AbstractUIWindow
{
    static private UIWindowMount _instance;

    private Dictionary<UIWindowID, NewUIWindow> mWindows;
    private Dictionary<UIWindowID, string> mWindowsPath;

    public UIWindowMount()
    {
        _instance = this;

        mWindows = new Dictionary<UIWindowID, NewUIWindow>();
        // Only Main has a path, so the mWindowsPath lookup in ChangeWindows throws
        // KeyNotFoundException for any other unmounted ID.
        mWindowsPath = new Dictionary<UIWindowID, string>()
        {
            { UIWindowID.Main,"MainWindow" }
        };
    }

    static public void Mount(UIWindowID s, NewUIWindow w)
    {
        _instance.MountWindow(s, w);
    }

    public void MountWindow(UIWindowID s, NewUIWindow w)
    {
        if (mWindows.ContainsKey(s))
        {
            // A second mount for the same ID is only logged; the first window stays and the new
            // one is not reparented.
            Debug.LogError(s + "is mount");
        }
        else
        {
            mWindows.Add(s, w);
            w.getGameObject.transform.SetParent(this.transform);
            resetPos(w.getGameObject.transform);
        }
    }

    static public void ChangeWindows(UIWindowID id, string name)
    {
        if(_instance.mWindows.ContainsKey(id) == false)
        {
            NewUIWindow.Create(_instance.mWindowsPath[id]);
        }
        _instance.changeWindow(id);
    }

    void changeWindow(UIWindowID id)
    {
        foreach (UIWindowID _id in mWindows.Keys)
        {
            NewUIWindow w = mWindows[_id];
            if (id == _id)
            {
                w.Show();
            }
            else
            {
                w.Hide();
            }
        }
    }

    void resetPos(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        t.localEulerAngles = Vector3.zero;
    }



}
