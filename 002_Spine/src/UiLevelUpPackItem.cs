/*
 * One purchase button of the level-up pop-up. It shows either its gold group or its skill-level
 * group, shows a cost, and switches between an active and a disabled look by whether that cost is
 * affordable. Taps go to UiLevelUpPack.ins.HitItem with its id, and holding the button repeats the
 * hit every 0.2 real seconds until release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiLevelUpPackItem : MonoBehaviour
{
    public GameObject goActive;
    public GameObject goDisabled;

    public UILabel lbGOldActive;
    public UILabel lbGOldDisabled;
    /// <summary>
    /// Last cost set by SetGold, used for both labels and the affordability check.
    /// </summary>
    BigInt mNeedGold = new BigInt(0);

    /// <summary>
    /// Count sent to HitItem; the pop-up acts only on 1, 10 or 100.
    /// </summary>
    public int id;
    public int heroId;

    public GameObject[] forGold;
    public GameObject[] forSkillLevel;

    /// <summary>
    /// Handle of the running repeat loop, kept so that a new press or a release can stop it.
    /// </summary>
    Coroutine CoAutoCoroutine;
    public void UpdateOnOff(LevelUpPackType _levelUpPackType)
    {
        switch (_levelUpPackType)
        {
            case LevelUpPackType.SkillLevel:
                foreach (var _go in forSkillLevel)
                {
                    _go.SetActive(true);
                }

                foreach (var _go in forGold)
                {
                    _go.SetActive(false);
                }
                break;

            case LevelUpPackType.AllUpgrade:
            case LevelUpPackType.HeroUpgrade:
            case LevelUpPackType.GaeBal:
                foreach (var _go in forSkillLevel)
                {
                    _go.SetActive(false);
                }

                foreach (var _go in forGold)
                {
                    _go.SetActive(true);
                }
                break;
        }

    }

    /// <summary>
    /// Both labels get the same text so that either look shows the price; the active group shows
    /// only when IxvedexGold.HasGold accepts the cost.
    /// </summary>
    public void SetGold(BigInt _gold, int _heroId)
    {
        mNeedGold = _gold;
        heroId = _heroId;

        lbGOldActive.text = mNeedGold.ToGameDisplay();
        lbGOldDisabled.text = mNeedGold.ToGameDisplay();

        if (IxvedexGold.HasGold(mNeedGold))
        {
            goActive.SetActive(true);
            goDisabled.SetActive(false);
        }
        else
        {
            goActive.SetActive(false);
            goDisabled.SetActive(true);
        }
    }

    public void BtnHit()
    {
        UiLevelUpPack.ins.HitItem(id);
    }


    /// <summary>
    /// Stops any earlier loop first, so two presses never run two loops at once.
    /// </summary>
    public void BtnPress()
    {
        if(CoAutoCoroutine != null)
        {
            StopCoroutine(CoAutoCoroutine);
        }

        CoAutoCoroutine = StartCoroutine(CoAutoClick());
    }

    public void BtnRelease()
    {
        if(CoAutoCoroutine != null)
        {
            StopCoroutine(CoAutoCoroutine);
        }
    }

    /// <summary>
    /// Hits at once and then every 0.2 s, so holding for 1 s gives about six hits. Each hit resets
    /// the pop-up's auto-close timer, and Unity stops this loop if the item's object is deactivated
    /// when the pop-up hides.
    /// </summary>
    IEnumerator CoAutoClick()
    {
        while(true)
        {
            UiLevelUpPack.ins.HitItem(id);
            yield return new WaitForSecondsRealtime(0.2f);
        }
    }
}
