/*
 * A UI window tagged with the dialog id it stands for.
 */
using UnityEngine;

public class NewUIDlg : AbstractUIWindow
{
    [SerializeField]
    public UIDlgId dlg;
}
