/*
 * Shows a blocking notice for a server ban, a login from another device or a new version, then
 * counts down and loads the Title scene. Time.timeScale is set to zero, so the countdown waits in
 * real time and updates the remaining seconds every second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UserBanPanel : MonoBehaviour
{
	private EBanType mBanType;

	public UIPanel uiPanel;

	public Transform mBody;

	public UILabel lbMain;

	public UILabel lbTime;

	private float mExitTime = 5f;

	public static UserBanPanel ins { get; private set; }

	private void Awake()
	{
		ins = this;
		mBody.gameObject.SetActive(value: true);
		uiPanel = GetComponent<UIPanel>();
		base.gameObject.SetActive(value: false);
	}

	private void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}

	public void BringIn(EBanType _banType)
	{
		// Once the panel is open, later calls are ignored, so the first ban type stays on screen.
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(value: true);
			mBanType = _banType;
			StartCoroutine(BringInRoutine());
		}
	}

	private IEnumerator BringInRoutine()
	{
		PUi.ins.PlayAudioUiOpen();
		PUi.ins.FrontBlindOn(uiPanel.depth, base.transform);
		// Dumi, which has an empty body, is registered as the close action at this depth.
		PBackKey.ins.AddOnClose(uiPanel.depth, Dumi);
		UpdateDisplay();
		Time.timeScale = 0f;
		// Starting from 5, the loop waits five real seconds, showing 4, 3, 2, 1 and 0, and then
		// loads Title.
		while (mExitTime > 0f)
		{
			yield return new WaitForSecondsRealtime(1f);
			mExitTime -= 1f;
			UpdateTime();
			if (mExitTime <= 0f)
			{
				break;
			}
		}
		SceneManager.LoadScene("Title");
	}

	private void UpdateDisplay()
	{
		switch (mBanType)
		{
		case EBanType.SERVER_BAN:
			lbMain.text = DicMsg.ToMsg(20368);
			break;
		case EBanType.ANOTHER_DEVICE:
			lbMain.text = DicMsg.ToMsg(20369);
			break;
		case EBanType.NEW_VERSION:
			lbMain.text = DicMsg.ToMsg(20370);
			break;
		}
		UpdateTime();
	}

	private void UpdateTime()
	{
		// mExitTime fills the {0} slot of message 20371.
		lbTime.text = string.Format(DicMsg.ToMsg(20371), mExitTime);
	}

	private void Dumi()
	{
	}

	public void DissMiss()
	{
	}
}
