/*
 * Tints an image to follow the value of a Slider on the same object by blending neighbouring
 * entries of the color list. Start applies the current value once and also subscribes to later
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("SUGUI/Interaction/Slider Colors")]
/// <summary>
/// Changes a UI.Image's color based on the slider value.
/// </summary>
public class SliderColors : MonoBehaviour  {
	public Image target;


	public Color[] colors = new Color[]{ Color.red, Color.yellow, Color.green };

	Slider mSlider;
	void Start()
	{
		mSlider = GetComponent<Slider>();

		if (mSlider == null)
		{
			Debug.LogError("Slider null");
			return;
		}
		if (target == null) target = mSlider.GetComponentInChildren<Image>();

		mSlider.onValueChanged.AddListener(OnValueChanged);
		OnValueChanged(mSlider.value);
	} 
	public void OnValueChanged(float value)
	{
		// With three colors, a value of 0.75 gives f 1.5, so v is 1 and colors[1] and colors[2]
		// blend halfway; a value of 1.0 gives v 2 and picks colors[2].
		float f = value * (colors.Length - 1);
		int v = Mathf.FloorToInt(f);
		Color actual = colors[0];

		if (v + 1 < colors.Length)
		{
			actual = Color.Lerp(colors[v], colors[v + 1], f - v);
		}
		else if (v < colors.Length)
		{
			actual = colors[v];
		}
		target.color = actual;
	}
}
