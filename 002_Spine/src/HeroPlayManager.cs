/*
 * Singleton that sends queued hero units onto the field, one coroutine per side. PushPlayer and
 * PushEnemy fill the left and right queues with live units, and Start_HeroPlay starts both loops.
 * The left loop pops units by class priority (1 to 6), places each at its line's left transform
 * shifted further left per unit, and puts it into HERO_THINK with its skill ready. The right loop
 * sends enemies in waves of up to five, cycling through rightTranfoms, raises a wave event, and
 * waits until the whole wave is dead before sending the next. Both loops stall while GameLock's
 * auto-push lock is set. Stop, also run on disable, cancels both loops, empties the queues and
 * resets the position cycle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroPlayManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only when it still points at this instance, so a newer
    /// instance is not nulled.
    /// </summary>
    public static HeroPlayManager ins { get; private set; }

    public Transform[] leftTranfoms;
    public Transform[] rightTranfoms;

    List<HeroUnit> mLeftHeros = new List<HeroUnit>();
    List<HeroUnit> mRightHeros = new List<HeroUnit>();

    /// <summary>
    /// -1 means the next GetNextRightPosition call returns index 0. Only ResetIteratorPosition
    /// touches mIndexLeft here.
    /// </summary>
    int mIndexLeft = -1;
    int mIndexRight = -1;

    private void Awake()
    {
        ins = this;
    }

    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// The right loop overwrites these again when it starts: 0 and the computed wave total.
    /// </summary>
    public void Init()
    {
        enemyPushWave = 1;
        enemyPushWaveTotal = 1;
    }
    
    /// <summary>
    /// Replaces the left queue with a new list of the non-null units whose isLive1 is true, in
    /// input order.
    /// </summary>
    public void PushPlayer(List<HeroUnit> _playerUnitOnField)
    {
        mLeftHeros = new List<HeroUnit>();

        foreach (HeroUnit _unit in _playerUnitOnField)
        {
            if (_unit == null)
            {
                continue;
            }

            if (_unit.isLive1)
            {
                mLeftHeros.Add(_unit);
            }
        }
    }

    public void PushEnemy(List<HeroUnit> _enemyUnitOnField)
    {
        mRightHeros = new List<HeroUnit>();

        foreach (HeroUnit _unit in _enemyUnitOnField)
        {
            if (_unit == null)
            {
                continue;
            }

            if (_unit.isLive1)
            {
                mRightHeros.Add(_unit);
            }
        }
    }

    public Vector3 GetPositionByLine(HeroUnit _heroUnit)
    {
        return leftTranfoms[_heroUnit.unitInfo.fieldLine - 1].position;
    }
    
    /// <summary>
    /// Advances first, then wraps. With 3 transforms, successive calls use indices 0, 1, 2, 0, ...
    /// </summary>
    Vector3 GetNextRightPosition()
    {
        mIndexRight++;
        if(mIndexRight >= rightTranfoms.Length)
        {
            mIndexRight = 0;
        }


        return rightTranfoms[mIndexRight].position + GetIntervalYRandom();
    }

    /// <summary>
    /// Always zero, so right-side units land exactly on their transforms.
    /// </summary>
    Vector3 GetIntervalYRandom()
    {
        return Vector3.zero;
    }

    public Vector3 GetPlayerPosition(int _index)
    {
        return leftTranfoms[_index].position;
    }

    void ResetIteratorPosition()
    {
        mIndexLeft = -1;
        mIndexRight = -1;
    }

    private void OnDisable()
    {
        Stop();
    }

    bool mActiveLeft;
    bool mActiveRight;

    /// <summary>
    /// The flags keep a side from running two loops at once. Each loop clears its own flag when its
    /// queue drains, so a later call can restart it.
    /// </summary>
    public void Start_HeroPlay()
    {
        if (!mActiveLeft)
        {
            mActiveLeft = true;
            StartCoroutine(Update_HeroPlay_Left(0.5f));
        }

        if (!mActiveRight)
        {
            mActiveRight = true;
            StartCoroutine(Update_HeroPlay_Right(0.5f));
        }
    }

    /// <summary>
    /// StopAllCoroutines ends both side loops without letting them clear their flags, so the flags
    /// are reset here.
    /// </summary>
    public void Stop()
    {
        StopAllCoroutines();
        mActiveLeft = false;
        mActiveRight = false;

        mLeftHeros = new List<HeroUnit>();
        mRightHeros = new List<HeroUnit>();

        ResetIteratorPosition();
    }

    IEnumerator Update_HeroPlay_Left(float _delay)
    {
        int _index = 0;

        while (true)
        {
            // While locked, wait one frame and check again without taking any unit.
            if (GameLock.ins.lock_heroPushToBattleAuto.isLock)
            {
                yield return null;
                continue;
            }

            if (mLeftHeros.Count > 0)
            {
                // This branch never yields, so every queued hero is placed within the same frame.
                HeroUnit _heroUnit = PopHeroByClass(mLeftHeros);
                // Each later unit is shifted 2 units further left. Example: the third hero (_index
                // 2) lands at its line position minus 4 on x.
                _heroUnit.SetPosition(GetPositionByLine(_heroUnit) + new Vector3(-(_index * 2), 0f, 0f));
                PlayHeroByClass(_heroUnit);

                _index++;
            }
            else
            {
                mActiveLeft = false;
                yield break;
            }
        }
    }


    /// <summary>
    /// Picks by class priority and removes the pick from the list. Returns null only when
    /// GetHeroByClass finds nothing.
    /// </summary>
    HeroUnit PopHeroByClass(List<HeroUnit> _list)
    {
        HeroUnit _heroUnit = GetHeroByClass(_list);
        if (_heroUnit != null)
        {
            _list.Remove(_heroUnit);
        }
        return _heroUnit;
    }

    public void PlayPlayerSomeoneNow()
    {
    }

    /// <summary>
    /// Enters HERO_THINK with a null argument and makes the skill usable at once.
    /// </summary>
    void PlayHeroByClass(HeroUnit _heroUnit)
    {
        if (_heroUnit != null)
        {
            _heroUnit.mainFSM.In(EState.HERO_THINK, null);

            _heroUnit.unitInfo.skillCooldown.SetReadyNow();
        }
    }
    
    /// <summary>
    /// Same pick as PopHeroByClass, but it places the unit at _pos plus _offset on x before
    /// starting it. Returns null if the list holds no unit of class 1 to 6.
    /// </summary>
    HeroUnit PlayHeroByClass(List<HeroUnit> _list, Vector3 _pos, float _offset)
    {
        HeroUnit heroUnit = GetHeroByClass(_list);
        if (heroUnit != null)
        {
            heroUnit.SetPosition(_pos + new Vector3(_offset, 0f, 0f));

            PlayHeroByClass(heroUnit);

            _list.Remove(heroUnit);
            return heroUnit;
        }
        return null;
    }

    /// <summary>
    /// Takes the list's first element regardless of class. A null first element is returned as null
    /// and stays in the list.
    /// </summary>
    HeroUnit PlayHeroByFirst(List<HeroUnit> _list, Vector3 _pos)
    {
        if (_list.Count > 0)
        {
            HeroUnit _heroUnit = _list[0];
            if (_heroUnit != null)
            {
                _heroUnit.SetPosition(_pos);
                _heroUnit.mainFSM.In(EState.HERO_THINK, null);
                _list.Remove(_heroUnit);
            }

            return _heroUnit;
        }

        return null;
    }

    /// <summary>
    /// Scans class 1 first, then 2, and so on up to 6; within a class, list order wins. Units of
    /// any other class are never returned, so a list holding only such units gives null.
    /// </summary>
    HeroUnit GetHeroByClass(List<HeroUnit> _list)
    {
        if (_list.Count <= 0)
        {
            return null;
        }

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].unitClass == 1)
            {
                return _list[i];
            }
        }

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].unitClass == 2)
            {
                return _list[i];
            }
        }


        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].unitClass == 3)
            {
                return _list[i];
            }
        }

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].unitClass == 4)
            {
                return _list[i];
            }
        }

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].unitClass == 5)
            {
                return _list[i];
            }
        }

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].unitClass == 6)
            {
                return _list[i];
            }
        }

        return null;
    }

    public int enemyPushWave { get; private set; }
    public int enemyPushWaveTotal { get; private set; }

    /// <summary>
    /// The argument is ignored: each call adds exactly one and reports the current wave against the
    /// total.
    /// </summary>
    void PlusWave(int _wave)
    {
        enemyPushWave++;
        GameEvent.ins.EventChangedEnemyWave(enemyPushWave, enemyPushWaveTotal);
    }

    const int PUSH_COUNT_WAVE = 5;
    /// <summary>
    /// Ceiling of count / 5, at least 1. Examples: 12 units give 2 remainder 2, so 3 waves; 5 gives
    /// 1; 0 gives 1.
    /// </summary>
    int CalTotalWave()
    {
        int _count = mRightHeros.Count;
        if (_count <= PUSH_COUNT_WAVE)
        {
            return 1;
        }
        else
        {
            int _div = _count / PUSH_COUNT_WAVE;
            int _mod = _count % PUSH_COUNT_WAVE;

            if(_mod > 0)
            {
                _div++;
            }

            return _div;
        }
    }

    /// <summary>
    /// The wave total is taken from the queue size when the loop starts.
    /// </summary>
    IEnumerator Update_HeroPlay_Right(float _dealy)
    {
        enemyPushWave = 0;
        enemyPushWaveTotal = CalTotalWave();

        while (true)
        {
            if (GameLock.ins.lock_heroPushToBattleAuto.isLock)
            {
                yield return null;
                continue;
            }

            while (mRightHeros.Count > 0)
            {
                List<HeroUnit> _fieldPushedHeros = new List<HeroUnit>();

                List<HeroUnit> _willPushHeros = new List<HeroUnit>();
                // Takes up to five units from the front of the queue, keeping queue order.
                for (int i = 0; i < PUSH_COUNT_WAVE; i++)
                {
                    if(mRightHeros.Count > 0)
                    {
                        _willPushHeros.Add(mRightHeros[0]);
                        mRightHeros.RemoveAt(0);
                    }
                }

                // Places the taken units in class-priority order. Slot i gets the next cycled
                // right transform plus 2*i on x; for example, the fourth unit is shifted +6.
                for (int i = 0; i < PUSH_COUNT_WAVE; i++)
                {
                    if (_willPushHeros.Count > 0)
                    {
                        HeroUnit _heroUnit = PlayHeroByClass(_willPushHeros, GetNextRightPosition(), i * 2);
                        if (_heroUnit != null)
                        {
                            _fieldPushedHeros.Add(_heroUnit);
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // Counted after placement, so the first wave reports 1 of the total.
                PlusWave(1);

                // Polls every 0.5 s until no unit of this wave has isLive1. An empty wave list
                // exits at once.
                while (true)
                {
                    bool _anyLive = false;

                    foreach (var _pushedHero in _fieldPushedHeros)
                    {
                        if (_pushedHero.isLive1)
                        {
                            _anyLive = true;
                            break;
                        }
                    }

                    if (_anyLive)
                    {
                        yield return new WaitForSeconds(0.5f);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Reached only after the queue is empty: clears the flag so Start_HeroPlay can run
            // this side again.
            mActiveRight = false;
            yield break;
        }
    }
}
