using UnityEngine;
using System.Collections;

/// <summary>
/// Stage banner that hides itself once its animation finishes.
/// </summary>
public class UiGuideStage : MonoBehaviour {
	public Animation anim;
	public UILabel lbStage;

	public static UiGuideStage ins {get; private set;}
	private void Awake() {
		ins = this;
		anim.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	private void OnDestroy() {
		if ( ins == this ) ins = null;
	}
	
	// 첫 진입 때문 서있는 경우, 구름 상태에 따라 처리가 달라짐
	public void Play( int _stage ) {

		// 스테이지 표시
		lbStage.text = string.Format("{0} Stage",_stage);

		gameObject.SetActive(true);
		// Unlike PlayBoss this does not pass StopAll.
		anim.Play();

		// 시작하고 나갈 때은 플레이 중일 때이다.
		StartCoroutine( Routine_DelayInActive() );
	}
	public void PlayBoss( int _stage ) {

		// 스테이지 표시
		lbStage.text = string.Format("{0} Stage\nBoss",_stage);

		gameObject.SetActive(true);
		anim.Play(PlayMode.StopAll);

		// 시작하고 나갈 때은 플레이 중일 때이다.
		StartCoroutine( Routine_DelayInActive() );
	}
	private IEnumerator Routine_DelayInActive() {
		// Polled each frame; deactivating the object through Stop also ends this wait.
		while ( anim.isPlaying ) {
			yield return null;
		}
		gameObject.SetActive(false);
	}

	public void Stop() {
		gameObject.SetActive(false);
	}
}
