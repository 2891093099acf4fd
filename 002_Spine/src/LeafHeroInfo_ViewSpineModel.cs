/*
 * Shows a live hero model. UpdateDisplay instantiates the hero's prefab under this transform on
 * the UI layer, with an idle animation in unscaled time and an aura. Later calls for the same hero
 * only refresh the aura, and only when the rating changes. The GradeUp helper reads the animator
 * from the placed model.
 */
using UnityEngine;
using Ixvedex;


public class Leaf_HeroInfo_ViewSpineModel : MonoBehaviour
{
	public SpineRendererQueue spineRendererQueueChanger;

	public GameObject oldHeroCharacter;

	int mPlacedHeroId;
	int mLastRating = -1;
	int mNewRating = -1;

	public void UpdateDisplay(int _heroId, int _newRating)
    {

        mNewRating = _newRating;

        // For the same hero, a rating change redraws only the aura and renderer queue; an
        // unchanged rating does nothing.
        if ( mPlacedHeroId == _heroId )
        {
            if (mLastRating != mNewRating)
            {
                //등급만 변경하면 된다.
                ChangeAura();

                spineRendererQueueChanger.ManualUpdate();
            }
			return;
		}

		mPlacedHeroId = _heroId;

		// The previous model is destroyed immediately, before the new one is added.
		if( oldHeroCharacter != null )
			DestroyImmediate( oldHeroCharacter );

		GameObject _bodyOrigin = UnitManager.ins.GetResourceHero(_heroId);


		GameObject _body = Instantiate(_bodyOrigin, transform);
		_body.transform.localScale = Vector3.one;
		_body.transform.localPosition = Vector3.zero;

		NGUITools.SetChildLayer(transform, (int)GameSetting.Layer_UI);

		UnitAnimator _animator = _body.AddComponent<UnitAnimator>();
		_animator.Init();

		_animator.PlayUnscaleAnimation();
		
		//animation idle 실행
		_animator.AnimIdle();


        // aura 추가
        _body.AddComponent<HeroUnitAura>();

		oldHeroCharacter = _body;

		ChangeAura();

        spineRendererQueueChanger.ManualUpdate();
    }
			
	void ChangeAura()
	{
		HeroUnitAura _aura = oldHeroCharacter.GetComponent<HeroUnitAura>();
		
		// Recorded so the next UpdateDisplay can compare against it.
		mLastRating = mNewRating;

		Transform _tnAura = PUtil.FindByName(oldHeroCharacter.transform, "TnAura", true);

		_aura.UpdateAura(mLastRating, _tnAura);

		//child layer 다시설정
		NGUITools.SetChildLayer(transform, (int)GameSetting.Layer_UI);
	}
}

//우선 skin이 child에 있어서 여기서도 attach함.
public class Leaf_HeroInfo_ViewSpineModel_GradeUp
	: MonoBehaviour
{
	public Leaf_HeroInfo_ViewSpineModel leaf;
	UnitAnimator unitAnimator;

	public void OnSpineSetting()
	{
		unitAnimator = leaf.oldHeroCharacter.GetComponent<UnitAnimator>();
	}
}
