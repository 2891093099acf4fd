/*
 * Singleton popup with nothing to display yet. Showing it plays the open sound and hands BtnClose
 * to PUi for both the back key at this panel's depth and the background blind. DissMiss removes
 * both, plays the close sound and hides the root.
 */
using UnityEngine;

public class UiUserInfoUse : MonoBehaviour
{
	private UIPanel uiPanel;

	private Transform mBody;

	public static UiUserInfoUse ins { get; private set; }

	private void Awake()
	{
		ins = this;
		// The body is found by the child name "Body" and switched on before the root is hidden.
		mBody = base.transform.Find("Body");
		mBody.gameObject.SetActive(value: true);
		uiPanel = base.gameObject.GetComponent<UIPanel>();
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
		BringInRoutine();
	}

	public void DissMiss()
	{
		DissMissRoutine();
	}

	public void BtnClose()
	{
		DissMiss();
	}

	private void BringInRoutine()
	{
		PUi.ins.PlayAudioUiOpen();
		PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
		PUi.ins.BackBlindOn(base.transform, BtnClose, true);
		UpdateDisplay();
	}

	private void DissMissRoutine()
	{
		PUi.ins.BackBlindOff(base.transform, true);
		PUi.ins.PlayAudioUiClose();
		PUi.ins.BackKeyOff(BtnClose);
		base.gameObject.SetActive(value: false);
	}

	public void UpdateDisplay()
	{
	}
}
