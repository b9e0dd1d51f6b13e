// Stand-in for NGUI's widgets, progress bar, drag object, grid and sprite animation: their state only, as nothing is drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }

	/// <summary>With no art there is no size to take; the position is rounded to whole pixels.</summary>
	public void MakePixelPerfect ()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3 ((float)Math.Round (p.x), (float)Math.Round (p.y), (float)Math.Round (p.z));
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;
}

public class UISpriteAnimation : MonoBehaviour
{
}

/// <summary>Moves the target by each drag delta while enabled and pressed.</summary>
public class UIDragObject : MonoBehaviour
{
	public Transform target;
	public bool mPressed;

	void OnPress (bool pressed)
	{
		mPressed = pressed;
	}

	void OnDrag (Vector2 delta)
	{
		if (enabled && mPressed && target != null)
			target.localPosition += delta;
	}
}

/// <summary>Lays the active children out in cells, maxPerLine to a row (0: one row).</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;

	public void Reposition ()
	{
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild (i);
			if (!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3 (cellWidth * x, -cellHeight * y, child.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0) {
				x = 0;
				y++;
			}
		}
	}
}
