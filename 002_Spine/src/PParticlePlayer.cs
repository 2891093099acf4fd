/*
 * Create_Play clones a resource under a parent at its origin and starts Play; SetPoolKit instead
 * hides an existing instance for reuse through Play_PoolHide. Both plays run as one coroutine, and
 * starting either stops the one before, so a replay restarts the timer; DelayDestroy is a separate
 * timer that neither cancels.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the particles of its object and removes it after a lifetime. A pooled one (SetPoolKit)
/// plays at a position, then hides and goes back to its pool.
/// </summary>
public class PParticlePlayer : MonoBehaviour
{
    // Play time of a pooled play before it hides and returns to the pool.
    public float poolPlayTime = 1f;

    /// <summary>
    /// Stays null unless SetPoolKit ran; then a pooled play still hides the object but returns it
    /// to no pool.
    /// </summary>
    PObjPool<PParticlePlayer> mPoolKit;

    public static PParticlePlayer Create_Play(GameObject _res, float _lifeTime, Transform _parent)
    {
        return Create_Play(_res, 0f, _lifeTime, _parent);
    }

    public static PParticlePlayer Create_Play(GameObject _res, float _delay, float _lifeTime, Transform _parent)
    {
        if (_res == null)
        {
            return null;
        }

        GameObject _go = Instantiate(_res, _parent);
        _go.transform.localPosition = Vector3.zero;
        // The clone keeps the resource's active state, so an inactive template still gives a shown
        // object.
        _go.SetActive(true);
        PParticlePlayer _player = _go.GetComponent<PParticlePlayer>();
        if (_player == null)
        {
            _player = _go.AddComponent<PParticlePlayer>();
        }
        _player.Play(_delay, _lifeTime);
        return _player;
    }

    public void Play(float _delay, float _lifeTime)
    {
        StopAllCoroutines();
        StartCoroutine(CoPlay(_delay, _lifeTime));
    }

    IEnumerator CoPlay(float _delay, float _lifeTime)
    {
        // Stopping first keeps particles that start by themselves from showing during the delay;
        // with no delay they play at once. Example: delay 0.5 and lifetime 2 destroy the object
        // 2.5 seconds of game time after Play.
        if (_delay > 0f)
        {
            StopParticles();
            yield return new WaitForSeconds(_delay);
        }
        PlayParticles();
        yield return new WaitForSeconds(_lifeTime);
        Destroy(gameObject);
    }

    public void SetPoolKit(PObjPool<PParticlePlayer> _poolKit)
    {
        mPoolKit = _poolKit;
        gameObject.SetActive(false);
    }

    public void Play_PoolHide(Vector3 _worldPos)
    {
        transform.position = _worldPos;
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(CoPlayPoolHide());
    }

    IEnumerator CoPlayPoolHide()
    {
        PlayParticles();
        yield return new WaitForSeconds(poolPlayTime);
        gameObject.SetActive(false);
        if (mPoolKit != null)
        {
            mPoolKit.Push(this);
        }
    }

    public void DelayDestroy(float _seconds)
    {
        Destroy(gameObject, _seconds);
    }

    void PlayParticles()
    {
        foreach (ParticleSystem _ps in GetComponentsInChildren<ParticleSystem>())
        {
            _ps.Play();
        }
    }

    void StopParticles()
    {
        foreach (ParticleSystem _ps in GetComponentsInChildren<ParticleSystem>())
        {
            _ps.Stop();
        }
    }
}
