/*
 * Plays a blocking sound and animator trigger on request, hides the shield whenever the component
 * is disabled, and stores the owning hero unit through Init.
 */
using UnityEngine;

public class BlockingSystem : MonoBehaviour {
    public AudioClip        clipBlocking;
    public Animator         anim;
    public GameObject       shield;
    private HeroUnit        mHeroUnit;

    public
    void
    Init( HeroUnit _unit )
    {
        mHeroUnit = _unit;
    }

    void
    OnDisable()
    {
        shield.SetActive( false );
    }

    public
    void
    PlayBlockingEffect()
    {
        PSoundManager.ins.PlayOneShot( clipBlocking );
        anim.SetTrigger("blocking");
    }
}
