/*
 * Plays hit effects for the whole scene through the static ins. Pooled copies of mBaseHitEffect
 * are popped, played at a jittered position and pushed back by the Play callback. Init must run
 * before PlayHitEffect so that the pool and the game manager are set.
 */
using UnityEngine;

/// <summary>
/// 자주 적중하는 파티클들..
/// </summary>
public class CommonParticle : MonoBehaviour {
    GameManager mGameManager;

    public GameObject           mBaseHitEffect;
    PObjPool<ParticlePlayer>    mObjPoolHitEffect    = new PObjPool<ParticlePlayer>();

    //=================================================.
    // static.
    //=================================================.
    
    public static CommonParticle        ins { get; private set; }

    void Awake() {
        ins = this;
    }

    /// <summary>
    /// Clears ins only if it still points here, so a newer instance is not unset.
    /// </summary>
    void OnDestroy() {
        if ( ins == this ) {
            ins = null;
        }
    }

    //=================================================.
    // custom.
    //=================================================.

    public void Init() {
        mGameManager = GameManager.ins;

        InitBaseHit(); // 대상에 적중하는 이펙트.
    }

    public void InitBaseHit() {
        mObjPoolHitEffect.Init(MakeHitEffect, 10, 5);
    }

    //---------------------------------------.

    ParticlePlayer MakeHitEffect() {
        var go = Instantiate( mBaseHitEffect, transform );
        go.SetActive( false );
        return go.GetComponent<ParticlePlayer>();
    }

    //---------------------------------------.

    public void PlayHitEffect( Vector3 _pos ) {
        // Adds a random 0..1 offset on x and y so that repeated hits at one spot spread out.
        _pos += new Vector3( Random.Range(0f, 1f), Random.Range(0f, 1f), 0f );

        var player = mObjPoolHitEffect.Pop();
        if ( mGameManager != null && mGameManager.isSingleBattle ) {
            player.ChangeLayer( GameSetting.SortingLayerSingleBattle, true );
        }
        player.Play( _pos, (_back) => {
            mObjPoolHitEffect.Push( _back );
        });
    }

    /// <summary>
    /// This overload skips the pool and the jitter: it parents a fresh copy here and destroys it
    /// after 2 seconds.
    /// </summary>
    public void PlayHitEffect(Vector3 _pos, GameObject _specificParticles) {
        var specificParticles = Instantiate(_specificParticles, _pos, Quaternion.identity, transform);
        Destroy(specificParticles, 2f);
    }
}
