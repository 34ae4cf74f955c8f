/*
 * While enabled, listens to RoadMgr's SetShellLayer event and, on a true result, moves this object
 * and its first child onto Layer.Move.
 */
using UnityEngine;

public class ShellControl : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    private void OnEnable()
    {
        RoadMgr.Instance.SetShellLayer += SetLayer;
    }

    private void OnDisable()
    {
        RoadMgr.Instance.SetShellLayer -= SetLayer;
    }

    // 设置移动层级
    private void SetLayer(bool isSuccess)
    {
        if (isSuccess)
        {
            gameObject.layer = Layer.Move;
            // Needs at least one child; other children keep their layer.
            transform.GetChild(0).gameObject.layer = Layer.Move;
        }
    }
}
