// Stand-in for the NGUI widgets: only the members that the scripts and the scene call.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public class AnchorPoint { public int absolute; }

	public Color color = Color.white;
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
}

public class UILabel : UIWidget { public string text = ""; }

public class UISprite : UIWidget { }

public class UIRoot : MonoBehaviour { public int manualHeight = 720; }

/// <summary>Places its object on the screen, at relativeOffset (in screen sizes) from the centre.</summary>
public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;

	void Update()
	{
		transform.position = new Vector3(Screen.width * (0.5f + relativeOffset.x), Screen.height * (0.5f + relativeOffset.y), 0);
	}
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1;
	public float alpha = 1;

	/// <summary>Kept within 0..1.</summary>
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar { }

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>What a click on the button runs.</summary>
	public void OnClick()
	{
		foreach (EventDelegate d in onClick) d.Execute();
	}
}

/// <summary>A method of a behaviour, called by name.</summary>
public class EventDelegate
{
	readonly MonoBehaviour target;
	readonly string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute() { target.GetType().GetMethod(methodName).Invoke(target, null); }
}
