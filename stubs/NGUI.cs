// Stand-in for the NGUI widgets the scripts use: UILabel, UISprite, UISlider, UIPanel, TweenAlpha (no drawing).
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Font trueTypeFont;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color = Color.white;
}

/// <summary>
/// A slider's value, 0 to 1. A change made through the setter sends functionName to eventReceiver,
/// the way NGUI calls what a slider's change is wired to.
/// </summary>
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnValueChanged";
	float mValue;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIPanel : MonoBehaviour
{
}

/// <summary>
/// Fades nothing, but takes its duration: once it has run that long it sends callWhenFinished to
/// eventReceiver, as NGUI calls what a tween's end is wired to. ResetToBeginning starts it again.
/// </summary>
public class TweenAlpha : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;
	bool finished;

	void Update()
	{
		if (finished) return;
		elapsed += Time.deltaTime;
		if (elapsed < duration) return;
		finished = true;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}

	public void ResetToBeginning()
	{
		elapsed = 0f;
		finished = false;
	}
}
