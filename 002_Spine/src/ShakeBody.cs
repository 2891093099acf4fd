/*
 * Shakes this transform's local position with DOTween presets that differ in duration, strength,
 * axis and vibrato. Every method kills the tween held in twn before starting a new
 * DOShakePosition. As a result only one shake runs at a time, and each new call cuts off the last
 * one. Stop kills the tween and puts the transform back at its local origin.
 */
using UnityEngine;
using DG.Tweening;

public class ShakeBody : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; calling any method before then would hit a null transform.
	/// </summary>
	private Transform mTn;
	
	private Tweener twn;
	
	#region UNITY
	
	void Awake() {
		mTn = transform;
	}
	
	#endregion
	
	
	
	public void PlayShake() {
		
		
		mTn.localPosition = Vector3.zero;
		
		PUtil.KillTween(ref twn);
		// Arguments: 0.1 s, strength 0.2 on all axes, vibrato 20, randomness 90, no snapping,
		// fading out. On completion ResetPosition recenters the transform.
		twn = mTn.DOShakePosition(0.1f, 0.2f, 20, 90, false, true)
				.OnComplete(ResetPosition);
	}
	
	
	public void PlayShakeWorldLarge() {
		PUtil.KillTween(ref twn);
		
		mTn.localPosition = Vector3.zero;
		
		// SetUpdate(true) runs the shake on unscaled time, so it still plays while Time.timeScale
		// is 0. Strength (1,1,0) keeps the shake in the x-y plane.
		twn = mTn.DOShakePosition(0.5f, new Vector3(1, 1, 0), 40, 90, false, true)
				.OnComplete(ResetPosition)
				.SetUpdate(true)
				.OnComplete(OnShakeFinish);
	}
	
	public void PlayShakeVerticalPower10() {
		PUtil.KillTween(ref twn);
		
		mTn.localPosition = Vector3.zero;
		
		twn = mTn.DOShakePosition(2f, new Vector3(0, 1, 0), 400, 90, false, true)
				.OnComplete(ResetPosition)
				.SetUpdate(true)
				.OnComplete(OnShakeFinish);
	}
	
	public void PlayShakeVerticalPower5() {
		PUtil.KillTween(ref twn);
		
		mTn.localPosition = Vector3.zero;
		
		twn = mTn.DOShakePosition(0.6f, new Vector3(0, 1, 0), 30, 90, false, true)
				.OnComplete(ResetPosition)
				.SetUpdate(true)
				.OnComplete(OnShakeFinish);
	}
	
	public void PlayShakeVerticalPower3() {
		PUtil.KillTween(ref twn);
		
		mTn.localPosition = Vector3.zero;
		
		twn = mTn.DOShakePosition(0.4f, new Vector3(0, 0.5f, 0), 30, 90, false, true)
				.OnComplete(ResetPosition)
				.SetUpdate(true)
				.OnComplete(OnShakeFinish);
	}
	
	public void PlayShakeVerticalPower3_2() {
		PUtil.KillTween(ref twn);
		
		mTn.localPosition = Vector3.zero;
		
		twn = mTn.DOShakePosition(0.4f, new Vector3(0, 2f, 0), 30, 90, false, true)
				.OnComplete(ResetPosition)
				.SetUpdate(true)
				.OnComplete(OnShakeFinish);
	}
	
	void OnShakeFinish() {
		
	}
	
	public void PlayShakeForKill() {
		PUtil.KillTween(ref twn);
		
		mTn.localPosition = Vector3.zero;
		
		twn = mTn.DOShakePosition(0.3f, new Vector3(.5f, 0, 0), 40, 90, false, true)
				.OnComplete(ResetPosition)
				.SetUpdate(true)
				.OnComplete(OnShakeFinish);
	}
	
	public void PlayShakeForSingleBattle() {
		PUtil.KillTween(ref twn);
		
		mTn.localPosition = Vector3.zero;
		
		twn = mTn.DOShakePosition(0.2f, new Vector3(.3f, 0, 0), 40, 90, false, true)
				.OnComplete(ResetPosition)
				.SetUpdate(true)
				.OnComplete(OnShakeFinish);
	}
	
	void ResetPosition() {
		mTn.localPosition = Vector3.zero;
	}

	public void PlayShakeThere() {
		
		PUtil.KillTween(ref twn);
		
		// Unlike the other presets, this one does not recenter first, and strength 30 applies on
		// every axis.
		twn = mTn.DOShakePosition(0.3f, 30, 20, 90, false, true)
				.OnComplete(ResetPosition);
	}
	
	public void Stop() {
		PUtil.KillTween(ref twn);
		mTn.localPosition = Vector3.zero;
	}
}
