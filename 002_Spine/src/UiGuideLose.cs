/*
 * Plays a full-screen "blind" or "white" Animation clip on demand. IsPlaying reports whether that
 * clip is still running. The object stays active after the clip ends until Hide is called.
 */
using UnityEngine;
using System.Collections;

public class UiGuideLose : MonoBehaviour {
	public GameObject body;
	public Animation anim;
	private bool mIsPlaying;


	public static UiGuideLose ins {get; private set;}
	private void Awake() {
		ins = this;
		body.SetActive(true);
		gameObject.SetActive(false);
	}
	private void OnDestroy() {
		if ( ins == this ) ins = null;
	}
	
	// 첫 진입 때문 서있는 경우, 구름 상태에 따라 처리가 달라짐
	public void PlayBlind() {
		gameObject.SetActive(true);
		StartCoroutine ( Routine_PlayBlind("blind") );
	}
	public void PlayWhite() {
		gameObject.SetActive(true);
		StartCoroutine ( Routine_PlayBlind("white") );
	}
	private IEnumerator Routine_PlayBlind( string _animName ) {
		mIsPlaying = true;
		anim.Play( _animName );
		// Checked once per frame until the Animation component stops playing.
		while ( anim.isPlaying ) {
			yield return null;
		}
		mIsPlaying = false;
	}
	public bool IsPlaying {
		get{
			return mIsPlaying;
		}
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
