/*
 * Singleton "touch to start" prompt that starts hidden and is shown or hidden by BringIn and
 * DissMiss. A tap is forwarded to TitleScene.ins.In_TouchToStart_Next.
 */
using UnityEngine;

public class UiTouchToStart : MonoBehaviour
{
	public static UiTouchToStart ins { get; private set; }

	private void Awake()
	{
		ins = this;
		base.gameObject.SetActive(value: false);
	}

	private void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}

	public void BringIn()
	{
		base.gameObject.SetActive(value: true);
	}

	public void DissMiss()
	{
		base.gameObject.SetActive(value: false);
	}

	public void BtnHit()
	{
		TitleScene.ins.In_TouchToStart_Next();
	}
}
