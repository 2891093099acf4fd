/*
 * Applies a timed attack buff. While the PFSM is in PLAY, buffAtkUp is 3 and all unit abilities
 * are recalculated; on stop it returns to 0. Remaining time lives in mRemainTime1 while the buff
 * is not running and becomes a real-clock end time on each start, which Co_Play checks every real
 * second. Pausing, including app suspension, keeps the remaining seconds so paused time is not
 * spent, and In_Play resumes from them. Load restores only the seconds, so a separate In_Play call
 * is needed to start the buff.
 */
using System.Collections;
using UnityEngine;

public class ShopItem_BuffAtkUp10 : MonoBehaviour, IShopRemainItem {
	// ========== Fsm
	PFSM fsm;
	// ========== 
	public event System.Action onStart = () => { };
	public event System.Action onEnd = () => { };
	// ========== remain time & end time
	float mRemainTime1;
	System.DateTime mEndTime;
	// ========== Key
	const string KEY_REMAIN_TIME = "key_ba10_3k222e2";
	public int buffAtkUp { get; private set; }
	// ========== Ins
	public static ShopItem_BuffAtkUp10 ins { get; private set; }
	// ========================================
	void Awake() {
		ins = this;
		fsm = gameObject.AddComponent<PFSM>();
	}

	void OnDestroy() {
		if (ins == this)
			ins = null;
	}
	// ========== record
	void RecordRemainTime() {
		// Converts the end time back to seconds left, floored at zero.
		mRemainTime1 = Mathf.Max(0, (float)(mEndTime - PRealDate.Time).TotalSeconds);
	}
	// ========== AddTime
	public void AddTime(float _time) {
		// _time is in minutes. With 120 seconds left, AddTime(5) gives 120 + 300 = 420 seconds,
		// then In_Play resumes from PAUSE with a new end time.
		if (isPlaying) {
			// pause를 먼저 호출하여 기록해주어야 이전 값 * 60의 기능이 구현됨
			In_Pause();
			RecordRemainTime();
		}

		mRemainTime1 += (_time * 60);

		// 위 시간값 계산 후 재실행
		In_Play();
	}
	// ========== save
	public void Save(PSaveKit _kit) {
		if (isPlaying) {
			// While running, the stored seconds are refreshed from the end time so the saved value
			// is current.
			RecordRemainTime();
		}

		_kit.SetFloat(KEY_REMAIN_TIME, mRemainTime1);
	}

	public void Load(PSaveKit _kit) {
		mRemainTime1 = _kit.GetFloat(KEY_REMAIN_TIME, 0);
	}
	// ========================================
	public bool isPlaying { get { return fsm.currentState == EState.PLAY; }}
	public bool isPause { get { return fsm.currentState == EState.PAUSE; }}
	/// <summary>
	/// Read live from the end time and, unlike RecordRemainTime, not floored at zero.
	/// </summary>
	public float remainTime { get { return (float)(mEndTime - PRealDate.Time).TotalSeconds; }}
	// ========== control
	public void In_Pause() {
		if (fsm.currentState == EState.PLAY) {
			fsm.ChangeState(EState.PAUSE);
		}
	}

	public void In_Play() {
		if (mRemainTime1 <= 0) {
			return;
		}
		if (fsm.currentState == EState.NULL
			|| fsm.currentState == EState.STOP
			|| fsm.currentState == EState.PLAY	// 이벤트 발동 대기 중에 다시 재생
			|| fsm.currentState == EState.PAUSE) {
			fsm.ChangeState(EState.PLAY, Out_Play);

			// preState is the state just left. A fresh start or resume applies the buff and
			// launches Co_Play, while PLAY to PLAY only moves the end time.
			switch (fsm.preState) {
				case EState.STOP:
				case EState.PAUSE:
				case EState.NULL:
					buffAtkUp = 3; // 공격력 3배
					UnitManager.ins.ReCalculateAbilityAll();

					SetEndTime();
					StartCoroutine(Co_Play());
					break;
				case EState.PLAY:
					SetEndTime();
					break;
			}
		}
	}

	void SetEndTime() {
		mEndTime = PRealDate.Time.AddSeconds(mRemainTime1);
	}

	void In_Stop() {
		if (fsm.currentState == EState.PLAY) {
			fsm.ChangeState(EState.STOP);

			switch (fsm.preState) {
				case EState.PLAY:
					buffAtkUp = 0;
					UnitManager.ins.ReCalculateAbilityAll();
					break;
			}

			onEnd();
		}
	}
	// ========== 
	IEnumerator Co_Play() {
		onStart();
		while (true) {
			// Checking once per real second means the stop can land up to a second after the end
			// time.
			yield return new WaitForSecondsRealtime(1f);
			if (IsTimeOver()) {
				SetRemainTimeZero();
				In_Stop();
				yield break;
			}
		}
	}

	void SetRemainTimeZero() {
		mRemainTime1 = 0;
	}
	// ========== 
	bool IsTimeOver() {
		return mEndTime < PRealDate.Time;
	}
	// ========== 
	void Out_Play() {
		// Records the seconds left, and stops Co_Play only when the state is no longer PLAY, so a
		// PLAY-to-PLAY change keeps the coroutine running.
		RecordRemainTime();
		if (fsm.currentState != EState.PLAY)
			StopAllCoroutines();
	}

	void OnApplicationPause(bool pause) {
		if (pause) {
			if (isPlaying) {
				In_Pause();
			}
		} else {
			if (isPause) {
				In_Play();
			}
		}
	}
}
