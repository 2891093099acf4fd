/*
 * Counts whole seconds of stage time while its PFSM is in PLAY, raising onChangedTime every scaled
 * second and onChangedState on each start or stop.
 */
using System.Collections;
using UnityEngine;

public class StageTimeManager : MonoBehaviour {
	public PFSM fsmMain;
	public float processTime; // 진행 시간


	public event System.Action<EState> onChangedState = (EState obj) => { };
	public event System.Action<float> onChangedTime = (float t) => { };

	#region Awake~Start
	public static StageTimeManager ins { get; private set; }

	void OnDestroy() {
		if (ins == this) {
			ins = null;
		}
	}

	void Awake() {
		ins = this;

		fsmMain = gameObject.AddComponent<PFSM>();
	}

	#endregion

	public void In_Play() {
		if (fsmMain.currentState != EState.PLAY) {
			fsmMain.ChangeState(EState.PLAY, Out_Play);
			StartCoroutine(Routine_Play());
			onChangedState(fsmMain.currentState);
		}
	}

	public void In_Stop() {
		if (fsmMain.currentState != EState.STOP) {
			fsmMain.ChangeState(EState.STOP);
			onChangedState(fsmMain.currentState);
		}
	}

	IEnumerator Routine_Play() {
		// Each new PLAY resets the count, so time does not carry over a stop. WaitForSeconds uses
		// scaled time, so a time scale of zero halts counting.
		processTime = 0;
		while (true) {
			yield return new WaitForSeconds(1f);
			processTime += 1f;
			onChangedTime(processTime);
		}
	}

	void Out_Play() {
		StopAllCoroutines();
	}
}
