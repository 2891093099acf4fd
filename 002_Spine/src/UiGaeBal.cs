/*
 * Runs the GaeBal upgrade panel. A tap buys one level, holding the button repeats purchases every
 * 0.2 s of real time, and a fast touch opens UiLevelUpPack. BringIn must be called to receive
 * GaeBal messages, and a GAEBAL_GIVE_GOLD message plays the gold animation. After each upgrade,
 * LeafGaeBal.UpdateAll redraws the children.
 */
using UnityEngine;
public class UiGaeBal : MonoBehaviour {
	public GameObject isLock;  // 게임 잠금 여부
	[Header("업그레이드 버튼")]
	public Transform btnUpgrade;
	[Header("자원 획득 설명 버튼")]
	public Transform btnHelp;
	[Header("애니메이션 획득 관련")]
	public Animator animGet;
	public UILabel lbGold;
	[Header("-버튼")]
	public TouchCounter touchCounter;
	public Transform tnButton;
	/// <summary>
	/// When true, the next gold animation rebuilds lbGold from rewardGold. It is cleared after that
	/// rewrite, so later animations reuse the text until an upgrade or ChangedRewardGold raises it
	/// again.
	/// </summary>
	public bool mHasUpdateAnimationGold = true;

	public static UiGaeBal ins {get; private set;}
	private void Awake() {
		ins = this;
		btnUpgrade = transform.Find("btnUpgrade");
		btnHelp = transform.Find("BtnHelp");
		isLock = transform.Find("Lock").gameObject;
		isLock.SetActive(false);
		touchCounter.onTouched += OnTouchedUpgradeBtn;
	}
	private void OnDestroy() { ins = null; }
	public void BringIn() {
		GaeBal.ins.onMessage += OnGaeBalMessage;
		UpdateDisplay();
	}

	public void UpdateDisplay() {
		/**
		 * 개발바 업데이트 (게임에서 비스듬하게 올라온)
		 */
		LeafGaeBal.UpdateAll(transform);
	}
	private void OnGaeBalMessage( EState _msg ) {
		switch ( _msg ) {
		case EState.GAEBAL_GIVE_GOLD : PlayGoldGetAnimation(); break;
		}
	}
	private void PlayGoldGetAnimation() {


		// 개발시 에니메이션 방향과 골드 표시를 맞추기 위해
		if ( mHasUpdateAnimationGold ) {
			mHasUpdateAnimationGold = false;
			lbGold.text = "+"+GaeBal.ins.rewardGold.ToGameDisplay();
		}
		animGet.SetTrigger("play");
	}
	/**
	 * UiLevelUpPack 오픈
	 */
	private void OnTouchedUpgradeBtn() {
		// Only a touch that touchCounter judges fast opens the level-up pack, and its callback
		// redraws this panel.
		if ( touchCounter.isFastTouch ) {
			UiLevelUpPack.ins.In_BringIn( tnButton.position, LevelUpPackType.GaeBal, 0, OnChangedGaebalLevel );
		}
	}
	private void OnChangedGaebalLevel() {
		UpdateDisplay();
	}
	// 한단계 업그레이드
	public void BtnUpgrade() {

		if ( IxvedexGaeBal.CanGaeBalLevelUp() ) {
			IxvedexGaeBal.UpgradeLevel( 1 );
			mHasUpdateAnimationGold = true;
			LeafGaeBal.UpdateAll(transform);
			touchCounter.Touched();
		}
	}
	/**
	 * 전투 관련 업그레이드 할 경우 발생하는 버프를
	 * 접촉시 받아오는 것을 ;막기 위해
	 */
	private void UpgradeAfter() {
		mHasUpdateAnimationGold = true;
		LeafGaeBal.UpdateAll(transform);
	}
	/**
	 * 스테이지 기반 획득 골드가 변경되었을 때
	 * 매 골드마다 애니매이션 표시시 갱신 되도록
	 */
	public void ChangedRewardGold() {
		mHasUpdateAnimationGold = true;
	}
	// 자동 업그레이드
	private bool mAutoUpgrade = false;

	public void HitUpgradePress() {

		// Holding starts AutoUpgrade only when the GaeBal lock is off, no loop is already running,
		// and a level-up is affordable now.
		if ( GameLock.ins.lock_gaebal.isLock ) return;

		if ( !mAutoUpgrade ) {
			if ( IxvedexGaeBal.CanGaeBalLevelUp() ) {
				mAutoUpgrade = true;
				StartCoroutine ( AutoUpgrade() );
			}
		}
	}
	public void HitUpgradeRelease() {
		if ( mAutoUpgrade ) {
			mAutoUpgrade = false;
			StopAllCoroutines();
		}
	}
	private System.Collections.IEnumerator AutoUpgrade() {

		while ( true ) {
			// The first failed UpgradeLevel clears mAutoUpgrade and ends the loop, so a later
			// press can start a new one.
			if ( IxvedexGaeBal.UpgradeLevel(1) ) {
				PSoundManager.ins.PlayEffect_Mix(clipUpgrade);
				UpgradeAfter();
				touchCounter.Touched();

			}else {
				mAutoUpgrade = false;
				yield break;
			}
			yield return new WaitForSecondsRealtime(0.2f);
		}
	}
	public AudioClip clipUpgrade;
}
