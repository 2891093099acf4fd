/*
 * Halves skill cooldowns for a limited time: cooldownPersent is 0.5 while the PFSM is in PLAY and
 * 1 otherwise. The remaining seconds are stored while idle or paused and become a real-clock end
 * time on each start. Co_Play polls that end time every real second and calls In_Stop once it
 * passes. App suspension pauses the timer, and resuming restarts it from the recorded seconds, so
 * time in the background is not spent. Load restores only the seconds, so In_Play must be called
 * to resume.
 */
using System.Collections;
using UnityEngine;

public class ShopItem_SkillCooldown2 : MonoBehaviour, IShopRemainItem {
	// ========== Fsm
	PFSM fsm;
	// ========== 
	public event System.Action onStart = () => { };
	public event System.Action onEnd = () => { };
	// ========== remain time & end time
	float mRemainTime;
	System.DateTime mEndTime;
	// ========== Key
	const string KEY_REMAIN_TIME = "key_scd2_4443";
	public float cooldownPersent { get; private set; }
	// ========== Ins
	public static ShopItem_SkillCooldown2 ins { get; private set; }
	// ========================================
	void Awake() {
		ins = this;
		// Set here so the value is a neutral 1 before any run.
		cooldownPersent = 1f;
		fsm = gameObject.AddComponent<PFSM>();
	}

	void OnDestroy() {
		if (ins == this)
			ins = null;
	}
	// ========== record
	void RecordRemainTime() {
		mRemainTime = Mathf.Max(0, (float)(mEndTime - PRealDate.Time).TotalSeconds);
	}
	// ========== AddTime
	public void AddTime(float _time) {
		// The remaining seconds are captured before adding. For example, 30 seconds left plus
		// AddTime(2) gives 30 + 120 = 150 seconds from now.
		if (isPlaying) {
			// pause를 먼저 호출하여 기록해주어야 이전 값 * 60의 기능이 구현됨
			In_Pause();
			RecordRemainTime();
		}

		mRemainTime += (_time * 60);

		// 위 시간값 계산 후 재실행
		In_Play();
	}
	// ========== save
	public void Save(PSaveKit _kit) {
		if (isPlaying) {
			RecordRemainTime();
		}

		_kit.SetFloat(KEY_REMAIN_TIME, mRemainTime);
	}

	public void Load(PSaveKit _kit) {
		mRemainTime = _kit.GetFloat(KEY_REMAIN_TIME, 0);
	}
	// ========================================
	public bool isPlaying { get { return fsm.currentState == EState.PLAY; }}
	public bool isPause { get { return fsm.currentState == EState.PAUSE; }}
	public float remainTime { get { return (float)(mEndTime - PRealDate.Time).TotalSeconds; }}
	// ========== control
	public void In_Pause() {
		if (fsm.currentState == EState.PLAY) {
			fsm.ChangeState(EState.PAUSE);
		}
	}

	public void In_Play() {
		// Nothing starts with zero or negative time left, including after SetRemainTimeZero at the
		// end of a run.
		if (mRemainTime <= 0) {
			return;
		}
		if (fsm.currentState == EState.NULL
			|| fsm.currentState == EState.STOP
			|| fsm.currentState == EState.PLAY	// 이벤트 발동 대기 중에 다시 재생
			|| fsm.currentState == EState.PAUSE) {
			fsm.ChangeState(EState.PLAY, Out_Play);

			// A start from STOP, PAUSE or NULL sets the 50% value and launches Co_Play, while PLAY
			// to PLAY only recomputes the end time.
			switch (fsm.preState) {
				case EState.STOP:
				case EState.PAUSE:
				case EState.NULL:
					cooldownPersent = 0.5f;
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
		mEndTime = PRealDate.Time.AddSeconds(mRemainTime);
	}

	void In_Stop() {
		if (fsm.currentState == EState.PLAY) {
			fsm.ChangeState(EState.STOP);

			switch (fsm.preState) {
				case EState.PLAY:
					cooldownPersent = 1f;
					break;
			}

			onEnd();
		}
	}
	// ========== 
	IEnumerator Co_Play() {
		onStart();
		while (true) {
			yield return new WaitForSecondsRealtime(1f);
			if (IsTimeOver()) {
				SetRemainTimeZero();
				In_Stop();
				yield break;
			}
		}
	}

	void SetRemainTimeZero() {
		mRemainTime = 0;
	}
	// ========== 
	bool IsTimeOver() {
		return mEndTime < PRealDate.Time;
	}
	// ========== 
	void Out_Play() {
		RecordRemainTime();
		if (fsm.currentState != EState.PLAY)
			StopAllCoroutines();
	}

	/// <summary>
	/// Suspending moves PLAY to PAUSE; on return, PAUSE goes back to PLAY with an end time built
	/// from the recorded seconds.
	/// </summary>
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
