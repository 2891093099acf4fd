/*
 * Plays a ParticleSystem at a position or on a moving target and ends it in one of three ways. It
 * can deactivate and call back so the instance can be played again, destroy itself after playTime,
 * or stay until stopped. Create and the static Play work on a new copy of the given prefab, never
 * on the prefab itself. mTn is cached in Awake, so the position-and-callback Play needs Awake to
 * have run first. A sorting layer set through ChangeLayer with auto restore is reset only on the
 * callback path.
 */
using System.Collections;
using UnityEngine;

public class ParticlePlayer : MonoBehaviour
{
    Transform mTn;
    private System.Action<ParticlePlayer> mOnFinish;
    private Renderer[] mAllRenderers;
    private bool mAutoBackToDefaultLayer;

    /// <summary>
    /// In seconds; it is the delay before auto destroy and also the length of the follow and
    /// callback waits.
    /// </summary>
    public float playTime = 3.0f;
    public ParticleSystem effect;

    public static ParticlePlayer Create(ParticlePlayer _pp)
    {
        GameObject trunObj = Object.Instantiate(_pp.gameObject);

        return trunObj.GetComponent<ParticlePlayer>();
    }

    public void Play(Vector3 _pos, System.Action<ParticlePlayer> _onFinish)
    {
        mTn.position = _pos;
        mOnFinish = _onFinish;
        // The object is activated before StartCoroutine below, because Unity cannot start a
        // coroutine on an inactive GameObject.
        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }
        effect.Play();
        StartCoroutine(CoCallBackFinish(playTime));
    }

    public static void Play(ParticlePlayer _pp, Vector3 _position, bool _autoKill = true)
    {
        GameObject trunObj = Object.Instantiate(_pp.gameObject);
        trunObj.transform.position = _position;
        // With _autoKill the copy destroys itself after playTime; without it the copy stays in the
        // scene.
        trunObj.GetComponent<ParticlePlayer>().Play(_autoKill);
    }

	void Awake ()
    {
        mTn = transform;
		
	}

    #region Basic Functions
    public void Play(Vector3 _pos, bool _autoSkill)
    {
        gameObject.transform.position = _pos;
        Play(_autoSkill);
    }//void Play()

    public void PlayByAuto()
    {
        gameObject.SetActive(true);
    }

    public void StopByAuto()
    {
        gameObject.SetActive(false);
    }

    public void Play(bool _autoKill)
    {
        if(gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }
        effect.Play();
        if (_autoKill == true)
        {
            StartCoroutine(CoAutoKill(playTime));
        }

    }//void Play()

    public void Play_Follow(Transform _target, Vector3 _offset, bool _autoKill)
    {
        gameObject.SetActive(true);
        effect.Play();
        StartCoroutine(FollowRoutine(_target, _offset, _autoKill));

    }//void Play_Follow()
    
    public void Play_Follow_Loop(Transform _target, Vector3 _offset)
    {
        gameObject.SetActive(true);
        if(effect != null)
        {
            effect.Play();
        }
        StartCoroutine(FollowLoopRoutine(_target, _offset));
    }//void Play_Follow_Loop()

    public void Stop()
    {
        effect.Stop();
        gameObject.SetActive(false);
    }//void Stop()

    IEnumerator FollowLoopRoutine(Transform _target, Vector3 _offset)
    {
        Transform _tn = this.transform;
        while (true)
        {
            // This follows with no time limit and ends only through Stop, deactivation or
            // StopAllCoroutines.
            _tn.position = _target.position + _offset;
            yield return null;
        }
    }

    IEnumerator FollowRoutine(Transform _target, Vector3 _offset, bool _autoKill)
    {
        Transform _tn = this.transform;
        float _prosessTime = 0.0f;
        while (true)
        {
            // Unity's null check is true once the target is destroyed, so following stops early
            // and, with _autoKill, the effect is destroyed.
            if(_target == null)
            {
                break;
            }
            _tn.position = _target.position + _offset;

            _prosessTime += Time.deltaTime;
            if(_prosessTime >= playTime)
            {
                break;
            }
            yield return null;
        }
        if (_autoKill == true)
        {
            // Without _autoKill the object stays where it last followed.
            Destroy(gameObject);
        }
    }//IEnumerator FollowRoutine()

    IEnumerator CoCallBackFinish(float _lifeTime)
    {
        // Time.timeScale is read once at the start; above zero the wait is in scaled time.
        if (Time.timeScale > 0)
        {
            yield return new WaitForSeconds(_lifeTime);
        }
        else
        {
            // At a time scale of zero the system would not advance, so it is stepped by hand with
            // unscaled time. For example, a playTime of 3 at 0.02 s per frame takes about 150
            // frames.
            float _endTime = 0.0f;
            while (true)
            {
                effect.Simulate(Time.unscaledDeltaTime, true, false);
                _endTime += Time.unscaledDeltaTime;
                if (_endTime >= _lifeTime)
                {
                    break;
                }
                yield return null;
            }
        }
        // The object is deactivated rather than destroyed, so the caller's callback can reuse the
        // instance.
        this.gameObject.SetActive(false);

        if (mAutoBackToDefaultLayer)
        {
            mAutoBackToDefaultLayer = false;
            ChangeLayer(GameSetting.SortingLayerDefault, false);
        }

        if (this.mOnFinish != null)
        {
            this.mOnFinish(this);
        }
    }
    IEnumerator CoAutoKill(float _lifeTime)
    {
        yield return new WaitForSeconds(_lifeTime);
        Destroy(gameObject);
    }//IEnumerator CoAutoKill()
    #endregion

    private void HoldRendere()
    {
        if(mAllRenderers == null)
        {
            // Renderers, inactive ones included, are gathered once and cached, so children added
            // later are not changed by ChangeLayer.
            mAllRenderers = transform.GetComponentsInChildren<Renderer>(true);
        }
    }

    public void ChangeLayer(LayerMask _layer, bool _autoBackToDefaultLayer)
    {
        this.HoldRendere();

        mAutoBackToDefaultLayer = _autoBackToDefaultLayer;

        for(int i = 0; i < mAllRenderers.Length; i++)
        {
            mAllRenderers[i].sortingLayerID = _layer;
        }
    }

    public void Stop_Detach_AutoKill(float _time)
    {
        // Ends any follow or pending destroy coroutine and unparents the object so it outlives its
        // parent. It stops emission so particles already out can fade before destruction after
        // _time seconds.
        StopAllCoroutines();
        transform.SetParent(null);
        if (effect != null)
        {
            effect.Stop();
        }
        StartCoroutine(DelayKillRoutine(_time));
    }

    IEnumerator DelayKillRoutine(float _time)
    {
        yield return new WaitForSeconds(_time);
        Destroy(gameObject);
    }
}//public class ParticlePlayer : MonoBehaviour
