/*
 * On start, stores in imgRect a rectangle centred on screen, a quarter of the width and half of
 * the height.
 */
using TouchScript;
using TouchScript.Behaviors;
using UnityEngine;

public class PreviewUD : MonoBehaviour
{

	public Texture2D emptyImg;
	public Texture2D previewImg;


	private float timer = 0;

	private Rect imgRect;

	private bool flag = true;

	
	void Start()
	{
		imgRect = new Rect(Screen.width * 0.375f, Screen.height * 0.25f, Screen.width * 0.25f, Screen.height * 0.5f);
	}
}
