/*
 * Pooled effect that cancels a hero's casting and shows a pop-up marker that follows the hero's
 * gauge bone for 2 s. Unlike the other skills it is reusable: Play works from NULL or STOP. Stop
 * deactivates the object and pushes it back to SkillResourcesHolder instead of destroying it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Skill_CancelCasting : Skill {
	
	public override ESkill skillId {
		get {
			return ESkill.CANCEL_CASTING;
		}
	}
	
	#region new method
	
	public FollowTarget followTarget;
	
	EState mState;
	
	public override void Stop() {
		
		if(mState == EState.PLAY) {
			mState = EState.STOP;
			
			followTarget.FollowStop();
			
			gameObject.SetActive(false);
			SkillResourcesHolder.ins.PushItem(this);
		}
	}
	
	public override void Detach() {
		Stop();
	}
	
	
	public void Play(HeroUnit _heroUnit) {
		
		if(mState == EState.NULL || mState == EState.STOP) {
			
			// Activated before StartCoroutine, which Unity refuses to run on an inactive object.
			gameObject.SetActive(true);
		
			mState = EState.PLAY;

			_heroUnit.CancelCasting();
			PlayAnimation();
			StartCoroutine(PlayRoutine(_heroUnit.boneGauge));
		}
	}
	
	IEnumerator PlayRoutine(Transform _tn) {
		
		followTarget.FollowNow(_tn);
		
		yield return new WaitForSeconds(2f);
		
		Stop();
	}
	
	#endregion
	
	
	
	public Transform animBody;
	
	#region animation
	
	Sequence mSeq;
	
	void OnDisable() {
		PUtil.KillSeq(ref mSeq);
	}
	
	void PlayAnimation() {
		PUtil.KillSeq(ref mSeq);
		
		animBody.localScale = Vector3.zero;
		
		mSeq = DOTween.Sequence();
		
		mSeq.Insert(0, animBody.DOScale(1f, .3f).SetEase(Ease.OutBack));
		// The marker pops to full size in 0.3 s while shaking for 1 s, then shrinks to 0 between 1
		// s and 1.2 s. OnDisable kills the sequence when Stop deactivates the object.
		mSeq.Insert(0, animBody.DOShakePosition(1f, .5f, 30, 180));
		
		mSeq.Insert(1, animBody.DOScale(0, .2f));
		
		mSeq.Play();
	}
	
	#endregion
}
