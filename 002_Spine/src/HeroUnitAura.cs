/*
 * Keeps a single aura effect object under a hero's bone and swaps it when the rating given to
 * UpdateAura changes. UpdateAura remembers the last rating and calls ChangeAura only when it
 * differs; ChangeAura destroys the held aura and instantiates a prefab from Resources chosen by
 * rating. SetHero must run before the one-argument UpdateAura or RevUnscaleParticlePlayer, since
 * both read the owner's boneAura. The Add/Rev unscale methods attach or remove a
 * PlayParticleUnscaleTime component on the held aura.
 */
using OBTADOR;
using UnityEngine;

public class HeroUnitAura : MonoBehaviour
{
	private GameObject mHoldAura;
	private HeroUnit mOnwer;
	/// <summary>
	/// Starting at -1 makes the first UpdateAura call always build an aura, whatever rating it
	/// gets.
	/// </summary>
	private int mLastUnitRating = -1;

	public void SetHero(HeroUnit _heroUnit)
	{
		mOnwer = _heroUnit;
	}

	public void UpdateAura(int _unitRating, Transform _tn)
	{
		if (mLastUnitRating != _unitRating)
		{
			mLastUnitRating = _unitRating;
			ChangeAura(_tn);
		}
	}

	public void UpdateAura(int _unitRating)
	{
		UpdateAura(_unitRating, mOnwer.boneAura);
	}

	public void AddUnscaleParticlePlayer()
	{
		if (mHoldAura != null)
		{
			PlayParticleUnscaleTime playParticleUnscaleTime = mHoldAura.GetComponent<PlayParticleUnscaleTime>();
			if (playParticleUnscaleTime == null)
			{
				mHoldAura.AddComponent<PlayParticleUnscaleTime>();
			}
		}
	}

	public void RevUnscaleParticlePlayer()
	{
		if (mHoldAura != null)
		{
			PlayParticleUnscaleTime component = mHoldAura.GetComponent<PlayParticleUnscaleTime>();
			if (component != null)
			{
				Object.Destroy(component);
			}
			// Replays every ParticleSystem under the owner's aura bone, not only those of the held
			// aura.
			ParticleSystem[] componentsInChildren = mOnwer.boneAura.GetComponentsInChildren<ParticleSystem>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].Play();
			}
		}
	}

	public void ChangeAura(Transform _tn)
	{
		if (mHoldAura != null)
		{
			// DestroyImmediate removes the old aura at once, before the new one is parented to the
			// same transform.
			Object.DestroyImmediate(mHoldAura);
		}
		// Rating 1 leaves the hero with no aura, after any old one was destroyed above.
		if (mLastUnitRating != 1)
		{
			GameObject original = Resources.Load<GameObject>("Prefabs/Aura/" + GetAuraPrefabName());
			mHoldAura = Object.Instantiate(original, _tn);
		}
	}

	/// <summary>
	/// Maps the cached rating to a prefab name, e.g. 3 gives "Aura_Hero"; rating 1 and any value
	/// outside 2 to 4 give an empty name.
	/// </summary>
	private string GetAuraPrefabName()
	{
		switch (mLastUnitRating)
		{
		case 1:
			return string.Empty;
		case 2:
			return "Aura_Rare";
		case 3:
			return "Aura_Hero";
		case 4:
			return "Aura_Legend";
		default:
			return string.Empty;
		}
	}
}
