// Stand-in for NGUI, a third-party Unity asset that no package registry serves: the widgets,
// toggles, sliders, buttons, tweens and event delegates the project calls, as plain state. A tap
// arrives as the OnClick message (the host sends it, as NGUI's camera would); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate {
	public delegate void Callback ();
	readonly Callback callback;
	public EventDelegate (Callback call) { callback = call; }
	public static void Add (List<EventDelegate> list, Callback call) { list.Add(new EventDelegate(call)); }
	public static void Execute (List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

public class UIAtlas : MonoBehaviour {}

public class UIWidget : MonoBehaviour {
	public float alpha = 1;
}
public class UILabel : UIWidget {
	public string text = "";
}
public class UISprite : UIWidget {
	public string spriteName = "";
	public UIAtlas atlas;
}
public class UITexture : UIWidget {
	public float fillAmount = 1;
}

public class UIProgressBar : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float m_value;
	/// <summary>Kept in 0..1; a change runs onChange.</summary>
	public float value {
		get { return m_value; }
		set {
			float v = Mathf.Clamp01(value);
			if (v == m_value) return;
			m_value = v;
			EventDelegate.Execute(onChange);
		}
	}
}
public class UISlider : UIProgressBar {}

public class UIToggle : MonoBehaviour {
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool m_value;
	/// <summary>Turning one of a group on turns the rest of its group off; a change runs onChange.</summary>
	public bool value {
		get { return m_value; }
		set {
			if (value == m_value) return;
			if (value && group != 0)
				foreach (UIToggle other in all.ToArray()) if (other && other != this && other.group == group) other.value = false;
			m_value = value;
			EventDelegate.Execute(onChange);
		}
	}
	static readonly List<UIToggle> all = new List<UIToggle>();
	public UIToggle () { all.RemoveAll(t => !t); all.Add(this); }
	void OnClick () {
		if (enabled) value = group == 0 ? !value : true;
	}
}

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string normalSprite = "";
	void OnClick () {
		if (enabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>While enabled, a click on its object plays the target's tweens forward.</summary>
public class UIPlayTween : MonoBehaviour {
	public GameObject tweenTarget;
	void OnClick () {
		if (enabled && tweenTarget) foreach (UITweener t in tweenTarget.GetComponents<UITweener>()) t.PlayForward();
	}
}

/// <summary>Moves its value from `from` to `to` over duration while enabled, then disables itself and runs onFinished.</summary>
public abstract class UITweener : MonoBehaviour {
	public float duration = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor, direction = 1;
	public void ResetToBeginning () { factor = direction < 0 ? 1 : 0; Sample(factor); }
	public void PlayForward () { direction = 1; enabled = true; }
	public void PlayReverse () { direction = -1; enabled = true; }
	void Update () {
		factor += direction * (duration > 0 ? Time.deltaTime / duration : 1);
		bool done = factor >= 1 || factor <= 0;
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (done) {
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}
	protected abstract void Sample (float f);
	protected static Vector3 Lerp (Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }
}

public class TweenAlpha : UITweener {
	public float from = 1, to = 1, value = 1;
	protected override void Sample (float f) {
		value = Mathf.Lerp(from, to, f);
		UIWidget w = GetComponent<UIWidget>();
		if (w) w.alpha = value;
	}
}
public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void Sample (float f) { transform.localPosition = Lerp(from, to, f); }
}
public class TweenRotation : UITweener {
	public Vector3 from, to;
	protected override void Sample (float f) { transform.localRotation = Quaternion.Euler(Lerp(from, to, f)); }
}
public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample (float f) { transform.localScale = Lerp(from, to, f); }
}
