/*
 * Shows the scenario text for a boss stage. BringIn stores the stage and displays the entry found
 * through DicRebirthScenario, whose scenario field is a message id parsed to int; "{n}" is
 * replaced by the user name.
 */
using UnityEngine;

public class UiRebirthScenario : MonoBehaviour
{
	public static UiRebirthScenario ins { get; private set; }

	public UIPanel uiPanel;
	public Transform body;

	private int mBossStage;
	public UILabel lbScenario;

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

	public void BringIn(int _bossStage)
	{
		mBossStage = _bossStage;
		gameObject.SetActive (true);
		UpdateDisplay ();
	}

	private void UpdateDisplay()
	{
		// Throws if the stage has no entry or the scenario field is not numeric.
		string text = DicMsg.ToMsg (int.Parse(DicRebirthScenario.dicData[mBossStage].scenario));
		lbScenario.text = text.Replace ("{n}",DataManager.userName);
	}

	public void DissMiss()
	{
		gameObject.SetActive (false);
	}

	public void BtnOk()
	{
		DissMiss ();
	}
}
