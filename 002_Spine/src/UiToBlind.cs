/*
 * Greys out every UIWidget under this object and disables its Collider2D while blinded. Unblinding
 * re-enables the collider and gives each widget back the color it had in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiToBlind : MonoBehaviour
{
	private Collider2D mCollider;

	private Dictionary<UIWidget, Color> mOriginalColor = new Dictionary<UIWidget, Color>();

	private List<UIWidget> mAllWidgets = new List<UIWidget>();

	private void Awake()
	{
		// Inactive children are included, so widgets hidden at Awake still get a color recorded
		// and are greyed as well.
		UIWidget[] componentsInChildren = base.transform.GetComponentsInChildren<UIWidget>(includeInactive: true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			mOriginalColor.Add(componentsInChildren[i], componentsInChildren[i].color);
			mAllWidgets.Add(componentsInChildren[i]);
		}
		mCollider = GetComponent<Collider2D>();
	}

	public void Blind(bool _on)
	{
		if (_on)
		{
			mCollider.enabled = false;
			for (int i = 0; i < mAllWidgets.Count; i++)
			{
				mAllWidgets[i].color = Color.gray;
			}
		}
		else
		{
			mCollider.enabled = true;
			for (int j = 0; j < mAllWidgets.Count; j++)
			{
				// The restored colors are the ones from Awake, so any color set on a widget later
				// is replaced when unblinding.
				mAllWidgets[j].color = mOriginalColor[mAllWidgets[j]];
			}
		}
	}
}
