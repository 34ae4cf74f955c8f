/*
 * Tracks whether this object's renderer is seen by any camera, using Unity's OnBecameVisible and
 * OnBecameInvisible callbacks, and exposes the flag through IsVisible.
 */
using UnityEngine;
public class RenderVis : MonoBehaviour
{
    /// <summary>
    /// Starts false until Unity first reports the renderer as visible.
    /// </summary>
    private bool mIsVisible;

    public bool IsVisible
    {
        get { return mIsVisible; }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    private void OnBecameVisible()
    {
        mIsVisible = true;
    }

    private void OnBecameInvisible()
    {
        mIsVisible = false;
    }
}
