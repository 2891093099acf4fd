/*
 * Shows the current and total enemy wave through localized message 20261. Initlize subscribes to
 * GameEvent's wave change and shows HeroPlayManager's current values. OnDestroy unsubscribes and
 * clears ins.
 */
using UnityEngine;

public class UiWave : MonoBehaviour
{
	private bool mActive;

	public UILabel lbText;

	public static UiWave ins { get; private set; }

	private void Awake()
	{
		ins = this;
	}

	private void OnDestroy()
	{
		RevEvent();
		ins = null;
	}

	public void Initlize()
	{
		AddEvent();
		SetText(HeroPlayManager.ins.enemyPushWave, HeroPlayManager.ins.enemyPushWaveTotal);
	}

	private void AddEvent()
	{
		// mActive keeps the handler from being added twice when Initlize runs again, and lets
		// RevEvent remove it only once.
		if (!mActive)
		{
			mActive = true;
			if (GameEvent.ins != null)
			{
				GameEvent.ins.onChangedWave += OnChangedWave;
			}
		}
	}

	private void RevEvent()
	{
		if (mActive)
		{
			mActive = false;
			if (GameEvent.ins != null)
			{
				GameEvent.ins.onChangedWave -= OnChangedWave;
			}
		}
	}

	private void OnChangedWave(int _wave, int _totalWave)
	{
		SetText(_wave, _totalWave);
	}

	private void SetText(int _wave, int _totalWave)
	{
		lbText.text = string.Format(DicMsg.ToMsg(20261), _wave, _totalWave);
	}
}
