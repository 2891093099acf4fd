/*
 * Popup that shows a PVP reward amount. Awake registers the singleton and hides the popup. BringIn
 * shows it, hooks the back key and back blind, and fills the labels. DissMiss removes the same
 * hooks and hides it.
 */
using UnityEngine;

public class UiRankingPvpReward : MonoBehaviour
{
	public static UiRankingPvpReward ins { get; private set; }

	public Transform body;
	public UIPanel uiPanel;
	public UILabel lbValue;
	public UILabel lbDesc;

	private void Awake()
	{
		ins = this;
		body.gameObject.SetActive (true);
		gameObject.SetActive (false);
	}
	private void OnDestroy()
	{
		if (ins == this) {
			ins = null;
		}
	}

	public void BringIn(int _value)
	{
		gameObject.SetActive (true);
		// DumiFun does nothing, so the back key and a blind tap leave the popup open; it closes
		// only through DissMiss, which must unhook this same delegate.
		PUi.ins.BackKeyOn (uiPanel.depth, DumiFun);
		PUi.ins.BackBlindOn (transform, DumiFun, true);
		UpdateDisplay (_value);
	}

	private void UpdateDisplay(int _value)
	{
		lbValue.text = "x" + _value.ToString ();
		lbDesc.text = string.Format (DicMsg.ToMsg (20550), _value);
	}

	private void DumiFun()
	{
	}

	public void DissMiss()
	{
		PUi.ins.BackKeyOff (DumiFun);
		PUi.ins.BackBlindOff (transform, true);
		gameObject.SetActive (false);
	}
}
