/*
 * Cycles through Imgs, advancing one image every 0.3 seconds and wrapping back to the first. It
 * draws the current image in imgRect while NGameMenu is in the Loading state, until any key press
 * hides it for good.
 */
using TouchScript;
using TouchScript.Behaviors;
using UnityEngine;

public class PreviewLRTap : MonoBehaviour
{
	public Texture2D[] Imgs;
	private float timer = 0;
	
	private Rect imgRect;
	private int i = 0;

	private float unit;
	
	private bool flag = true;
	private float aspect = 1;// aspect ratio
	void Start()
	{
		// Screen.width is an int, so unit is whole pixels: at 1366 wide it is 13, giving an
		// 80-unit-wide box with a 16:9 height.
		unit = Screen.width / 100;
		imgRect = new Rect( unit * 10, unit * 10, unit * 80, unit * 80 * 9 / 16);
		
	}

	void Update()
	{
		timer += Time.deltaTime;

		if (Input.anyKeyDown)
		{
			flag = false;
		}

		if (timer >= 0.3)
		{
			timer = 0;
			
			if (i < Imgs.Length - 1) i++;
			else i = 0;
		}
	}
	void OnGUI()
	{
		if (flag && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loading)
		{
			GUI.DrawTexture(imgRect, Imgs[i]);
		}
	}
}
