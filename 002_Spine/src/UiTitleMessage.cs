/*
 * Keeps a singleton label for title-screen messages, and SetText replaces its text with the given
 * string.
 */
using UnityEngine;

public class UiTitleMessage : MonoBehaviour
{
	public UILabel lbLabel;

	public static UiTitleMessage ins { get; private set; }

	public void Awake()
	{
		ins = this;
	}

	private void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}

	public void SetText(string _msg)
	{
		lbLabel.text = _msg;
	}
}
