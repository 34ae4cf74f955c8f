using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Activates or deactivates the target object when clicked.
/// </summary>

[AddComponentMenu("SUGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour,SUGUIEventSystemsInterface 
{
#region 实现接口
	/// <summary>
	/// Sets target to state on every click, so with state false the button only hides and never
	/// toggles. A null target is ignored.
	/// </summary>
	public void OnPointerClick (PointerEventData eventData) {
		if (target != null) 
		{
			target.SetActive(state);
		}
	}
	/// <summary>
	/// The remaining handlers are empty and exist only to satisfy the interface.
	/// </summary>
	public void OnPointerEnter( PointerEventData eventData )
	{
	}
	public void OnPointerExit( PointerEventData eventData )
	{
	}
	public void OnPointerDown( PointerEventData eventData )
	{
	}
	public void OnPointerUp( PointerEventData eventData )
	{
	}
#endregion

	/// <summary>
	/// Target that will get activated or deactivated when the button gets clicked.
	/// </summary>

	public GameObject target;
	public bool state = true;
}
