/*
 * Projectile that flies straight ahead. Play turns it toward the fly target and spawns a shoot
 * effect at its start, then MoveStraight carries it there. On arrival it plays the hit effect at a
 * separate bottom point, fires the skill and destroys itself.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 앞으로 쭉 나가고, 해당 위치에서 터진다
/// </summary>
public class SkillBullet_30 : SkillBullet
{
    Vector3 mTargetPos;
    Vector3 mTargetBottom;
    public MoveStraight moveStraight;

    [Header("발사 이펙트")]
    public GameObject resShootEffect;

    [Header("히트 이펙트")]
    public AudioClip clipHitEffect;
    public GameObject resHitEffect;

    /// <summary>
    /// SetFlyTarget and SetTargetBottom need to run before Play; otherwise both points stay at
    /// Vector3.zero.
    /// </summary>
    public void SetFlyTarget(Vector3 _pos)
    {
        mTargetPos = _pos;
    }

    public void SetTargetBottom(Vector3 _pos)
    {
        mTargetBottom = _pos;
    }

    public override void Play()
    {
        gameObject.SetActive(true);

        transform.RotateTo(mTargetPos);
        PlayShootEffect();

        moveStraight.MoveTo(mTargetPos, () =>
        {
            PlayHitEffect();
            ActiveSkill();
            Destroy(gameObject);
        });
    }

    void PlayShootEffect()
    {
        var goShootEffect = Instantiate(resShootEffect);
        // Copying position and rotation before the move makes the shoot effect start at the launch
        // point, facing the flight direction.
        goShootEffect.transform.position = transform.position;
        goShootEffect.transform.rotation = transform.rotation;
        goShootEffect.SetActive(true);
    }

    void PlayHitEffect()
    {
        PSoundManager.ins.PlayOneShot(clipHitEffect);

        var goHitEffect = Instantiate(resHitEffect);
        goHitEffect.transform.position = mTargetBottom;
        goHitEffect.SetActive(true);
    }
}
