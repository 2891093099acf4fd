using UnityEngine;

/// <summary>
/// Skill cooldown of the slot's hero: the gauge fills while cooling down, goReady shows when the
/// skill is ready. Refreshes itself every frame.
/// </summary>
public class UiItemHeroState_SkillUpdater : MonoBehaviour
{
    public UIProgressBar progressCooldown;
    public GameObject goReady;

    UiItemChangeSlot mSlot;

    void Update()
    {
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        if (mSlot == null)
        {
            mSlot = GetComponentInParent<UiItemChangeSlot>();
        }

        PlayerUnit _unit = mSlot != null ? mSlot.playerUnit : null;
        if (_unit == null || _unit.unitInfo == null || _unit.unitInfo.skillCooldown == null)
        {
            PUtil.SetActive(goReady, false);
            return;
        }

        CooldownState _cooldown = _unit.unitInfo.skillCooldown;
        bool _ready = _cooldown.isReady;
        PUtil.SetActive(goReady, _ready);
        if (progressCooldown != null)
        {
            progressCooldown.value = _ready || _cooldown.mCooldownTime1 <= 0f
                ? 1f : Mathf.Clamp01(1f - _cooldown.remainTime / _cooldown.mCooldownTime1);
        }
    }
}
