/*
 * Grants automatic single-battle wins for a limited time: singleBattleAutoWin is true while the
 * PFSM is in PLAY and false once the PCountDown ends and In_Stop runs. Load reads the saved
 * remaining seconds. In_Start, called after Load, subscribes to the countdown end and resumes play
 * when that time is above zero. Save writes the live remaining time back.
 */
using UnityEngine;

public class ShopItem_Auto_SingleBattle : MonoBehaviour {
	// ========== Fsm
	PFSM fsm;
	// ========== Count Down
	PCountDown mCountDown;

	public event System.Action onStart = () => { };
	public event System.Action onEnd = () => { };
	// ========== Key
	const string KEY_REMAIN_TIME = "key_shop_auto_singleBattle_remain1";
	// ========== Ins
	public static ShopItem_Auto_SingleBattle ins { get; private set; }
	float mLoadedRemainTime;
	// ========================================

	public bool singleBattleAutoWin { get; private set; }

	void Awake() {
		ins = this;
		fsm = gameObject.AddComponent<PFSM>();
		mCountDown = gameObject.AddComponent<PCountDown>();
	}

	void OnDestroy() {
		fsm.ChangeState(EState.NULL);

		if (mCountDown != null) {
			mCountDown.onEnd -= OnEndCountDown;
		}

		if (ins == this) {
			ins = null;
		}
	}
	// ========== Control
	public void In_Start() {
		// Subscription happens only while the state is NULL, before any run.
		if (fsm.currentState == EState.NULL) {
			mCountDown.onEnd += OnEndCountDown;
			if (mLoadedRemainTime > 0) {
				In_Play(mLoadedRemainTime);
			}
		}
	}


	// ========== Control
	public void In_Play(float _time) {
		// Only NULL or STOP may start a run, so calls during PLAY are ignored here; AddTimeSecond
		// extends the running time instead.
		if (fsm.currentState == EState.NULL || fsm.currentState == EState.STOP) {
			fsm.ChangeState(EState.PLAY, Out_Play);
			mCountDown.CountDown(_time);
			singleBattleAutoWin = true;

			onStart();
		}
	}

	void Out_Play() {
		StopAllCoroutines();
	}
	public void In_Stop() {
		if (fsm.currentState == EState.PLAY) {
			fsm.ChangeState(EState.STOP);
			singleBattleAutoWin = false;
			onEnd();
		}
	}
	// ==========
	public bool isPlaying { get { return fsm.currentState == EState.PLAY; }}
	// ========== AddTime
	public void AddTimeSecond(float _time) {
		if (isPlaying) {
			if (mCountDown.isCountDown) {
				mCountDown.PlusEndTime(_time);
			}
		} else {
			In_Play(_time); // 비활성화 되어있으면 새로 시작
		}
	}

	// ========== event CountDown end
	void OnEndCountDown() {
		In_Stop();
	}

	public void Save(PSaveKit _kit) {
		_kit.SetFloat(KEY_REMAIN_TIME, mCountDown.remainTime);
	}

	public void Load(PSaveKit _kit) {
		mLoadedRemainTime = _kit.GetFloat(KEY_REMAIN_TIME, 0);
	}

	public float remainTime { get { return mCountDown.remainTime; }}

}
