using UnityEngine;

/// <summary>
/// Example script showing how to adjust the color of a progress bar's foreground based on its value.
/// </summary>

[RequireComponent(typeof(UIProgressBar))]
[AddComponentMenu("NGUI/Examples/Slider Colors")]
public class UISliderColors : MonoBehaviour
{
	public UISprite sprite;
	public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };

	UIProgressBar mBar;
	
	void Start ()
	{
		mBar = GetComponent<UIProgressBar>();
		Update();
	}

	void Update ()
	{
		if (sprite == null || colors.Length == 0) return;

		// Value 0..1 is scaled across the colour stops; with three colours, 0.75 becomes 1.5,
		// blending halfway between the second and third.
		float val = mBar.value;

		val *= colors.Length - 1;
		int index = Mathf.FloorToInt(val);

		Color c = colors[0];

		if (index >= 0)
		{
			if (index + 1 < colors.Length)
			{
				float f = val - index;
				c = Color.Lerp(colors[index], colors[index + 1], f);
			}
			else if (index < colors.Length)
			{
				c = colors[index];
			}
			else
			{
				c = colors[colors.Length - 1];
			}
		}
		// Keeps the sprite's own alpha so fades set elsewhere are not overwritten.
		c.a = sprite.color.a;
		sprite.color = c;
	}
}
