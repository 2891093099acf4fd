/*
 * Plays the start intro. Play shows the blind, waits one second of scaled time, then reveals
 * tnAnim and plays its Animation before deactivating. mRunCount is only ever incremented, so any
 * later Play returns at once, and runCount tells other code the intro has started.
 */
using UnityEngine;
using System.Collections;

public class UiGuideStart : MonoBehaviour {
	[Header("바인드")]
	public Transform tnAnim;
	public Transform tnWhite;
	public Animation animation;
	public GameObject blind;

	public static UiGuideStart ins {get; private set;}
	private void Awake() {
		ins = this;
		tnAnim.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	private void OnDestroy() {
		if ( ins == this ) ins = null;
	}
	// 첫 진입 때문 서있는 경우, 구름 상태에 따라 처리가 달라짐
	public void Play() {
		if ( mRunCount > 0 ) {
			return;
		}
		mSafeEnd = false;
		blind.SetActive(true);
		tnWhite.gameObject.SetActive(false);
		tnAnim.gameObject.SetActive(false);

		gameObject.SetActive(true);


		StartCoroutine ( DelayOut() );
	}
	/**
	 * 1초를 기다렸다가 보여줍니다.
	 * 이유는 다른 화면이 1초 정도 처리하고 0.x만 보여줍니다.
	 */
	private IEnumerator DelayOut() {
		mRunCount++;
		// WaitForSeconds uses scaled time, so a time scale of zero stalls this delay.
		yield return new WaitForSeconds(1f);
		tnAnim.gameObject.SetActive(true);
		animation.Play(PlayMode.StopAll);
		while ( animation.isPlaying ) {
			yield return null;
		}
		
		mSafeEnd = true;

		gameObject.SetActive(false);

	}
	private bool mSafeEnd = false;
	private int mRunCount = 0;
	public int runCount {
		get { return mRunCount; }
	}
	private void OnDisable() {
		if ( !mSafeEnd ) {
			mSafeEnd = true;
		}
	}
}
