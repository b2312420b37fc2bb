// Stand-in for NGUI, the UI plug-in, which can't be had here: only the members that the game calls.
// Widgets keep their values and tweens move their objects; nothing is drawn.
using UnityEngine;

public class UIAtlas : MonoBehaviour {
	public UIAtlas replacement;
}

public static class NGUITools {
	/// <summary>The object and every child below it.</summary>
	public static void SetActive(GameObject go, bool state) {
		go.SetActive(state);
		foreach (var child in go.transform.children) SetActive(child.gameObject, state);
	}

	/// <summary>The object alone.</summary>
	public static void SetActiveSelf(GameObject go, bool state) => go.SetActive(state);
}

public class UIWidget : MonoBehaviour {
	public float alpha = 1f;
}

public class UIBasicSprite : UIWidget {
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	public Flip flip;
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite {
	public string spriteName;
	/// <summary>Sizes the widget to its sprite's art; there is no art to measure here.</summary>
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISpriteAnimation : MonoBehaviour {
	public string namePrefix;
	public bool loop = true;
	public int framesPerSecond = 30;
	/// <summary>Rewinds to the first frame; no frames are drawn here.</summary>
	public void Reset() { }
}

/// <summary>Runs over duration while enabled and disables itself at the end; every method samples linearly.</summary>
public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public Method method;
	public float duration = 1f;
	float factor;

	protected void Update() {
		factor += Time.deltaTime / duration;
		if (factor >= 1f) {
			factor = 1f;
			enabled = false;
		}
		Sample(factor);
	}

	public void ResetToBeginning() {
		factor = 0f;
		Sample(factor);
	}

	public void PlayForward() => enabled = true;

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void Sample(float f) => transform.localPosition = Vector3.Lerp(from, to, f);
}

public class TweenAlpha : UITweener {
	public float from, to;
	protected override void Sample(float f) {
		var widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = from + (to - from) * f;
	}
}

public class TweenTransform : UITweener {
	public Transform from, to;
	protected override void Sample(float f) => transform.position = Vector3.Lerp(from.position, to.position, f);
}
