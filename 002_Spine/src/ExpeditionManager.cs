/*
 * Manages expeditions, where heroes are sent out for a timed run, on top of DataManager's stored
 * expedition data (hero lists per index and end times). Completing an expedition rolls one reward,
 * credits it to DataManager at once and shows it through UiItemsGet. It then ends the expedition
 * in DataManager, refreshes the expedition UI and fires GameEvent's expedition change.
 * TimerRoutine rebuilds the static count of finished expeditions by running one real-time
 * coroutine per stored end time. It therefore has to be rerun whenever the set of expeditions
 * changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Math = System.Math;
using System;

public class ExpeditionManager : MonoBehaviour {
    /// <summary>
    /// Serves both as the rebirth offset and as the maximum slot count in the unlock calculations.
    /// </summary>
    public const int EXPEDITION_START_COUNT = 5;

    //완료된 에이전트 수
    public static int expeditionAbleCount = 0;
    public static ExpeditionManager ins { get; private set; }

    void Awake() {
        ins = this;
    }
    private void OnDestroy() {
        if (ins == this) {
            ins = null;
        }
        StopAllCoroutines();
    }
    public DataManager.GetExpeditionInfo GetExpedition(int _index) {
        var _ret = DataManager.ins.GetExpedition(_index);
        return _ret;
    }
    public DataManager.GetExpeditionInfo GetExpedition_ToHero(int _heroId) {
        // Returns the first expedition whose hero list contains the hero, or null if none does.
        foreach (var _map in DataManager.ins.dic_expedition_injectHero) {
            for (int i = 0; i < _map.Value.Count; ++i) {
                if (_map.Value[i] == _heroId) {
                    return GetExpedition(_map.Key);
                }
            }
        }
        return null;
    }

    public bool isExpedition_End(int _heroId) {
        DataManager.GetExpeditionInfo fildGetExpedition = GetExpedition_ToHero(_heroId);
        if (fildGetExpedition == null)
            return false;

        if (IxvedexCal.CompareTime(fildGetExpedition.end, PRealDate.Time) > 0)
            return false;

        return true;
    }
    public bool isExpedition(int _heroId) {
        foreach (var _map in DataManager.ins.dic_expedition_injectHero) {
            List<int> _list = _map.Value;
            for (int i = 0; i < _list.Count; ++i) {
                if (_list[i] == _heroId) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Example: rebirths 12, index 3, 4 expeditions in the table: rebirths become 7 and index 2; 2
    /// ≤ 7 gives 1 and index 6, 6 ≤ 7 gives 2 and index 10, 10 &gt; 7 returns 2; at most 5.
    /// </summary>
    public int GetUnlockCount(int _index, int _rebirthCnt) {
        int n = 0;
        _rebirthCnt -= EXPEDITION_START_COUNT;
        _index--;

        for (int i = 0; i < EXPEDITION_START_COUNT; i++) {
            if (_index <= _rebirthCnt) {
                n++;
                _index += DicExpedition.dicData.Count;
            }
            else {
                return n;
            }
        }
        return EXPEDITION_START_COUNT;
    }
    /// <summary>
    /// Same walk, returning the rebirth count that unlocks the next slot: in the example above the
    /// stop at index 10 returns 10 + 5 = 15; 0 once all five are unlocked.
    /// </summary>
    public int GetNextUnlockRebirth(int _index, int _rebirthCnt) {
        int n = 0;
        _rebirthCnt -= EXPEDITION_START_COUNT;
        _index--;

        for (int i = 0; i < EXPEDITION_START_COUNT; i++) {
            if (_index <= _rebirthCnt) {
                n = _index;
                _index += DicExpedition.dicData.Count;
            }
            else {
                n = _index;
                n += EXPEDITION_START_COUNT;
                return n;
            }
        }
        return 0;
    }

    public void SetExpedition(int _index, int _time, List<int> _heros) {
        DataManager.ins.SetExpedition(_index, _time, _heros);
    }

    public void Expedition_Complete(int _index) {
        Co_Expedition_Gain(_index);
    }
    public void Expedition_Complete_FromDagam(int _index, Action _onFinish) {
        Co_Expedition_Gain_FromDogam(_index, _onFinish);
    }

    /// <summary>
    /// Runs synchronously; the reward is rolled before EndExpedition because
    /// Expedition_Reward_Chance reads the heroes from DataManager's stored expedition.
    /// </summary>
    void Co_Expedition_Gain(int _index) {
        UiExpeditionInfo.ins.BtnClose();
        InfoExpedition _expedition = DicExpedition.GetInfo(_index);
        UiItemsGet.ins.In_BringIn(Expedition_Reward_Chance(_index));

        DataManager.ins.EndExpedition(_index);
        UiExpedition.ins.SetMapItems();

        OnEvent();
    }
    public void Expedtion_Restart(int _index) {
        // Heroes are captured before the expedition is ended so the result view can offer them
        // again.
        List<int> _heros = DataManager.ins.GetExpedition(_index).heros;
        Co_Expedition_Gain(_index);
        UiExpeditionInfo.ins.Into_Result(_heros, _index);
        UiExpedition.ins.SetMapItems();

        OnEvent();
    }
    /// <summary>
    /// For each index, rolls and ends the expedition, then re-sends the same heroes for the table
    /// time. All rewards appear in one combined popup, and TimerRoutine then restarts every timer.
    /// </summary>
    public void Expedition_All_Restart(List<int> _indexs) {
        List<Data_Item> _items = new List<Data_Item>();
        for (int n = 0; n < _indexs.Count; n++) {
            List<int> _heros = DataManager.ins.GetExpedition(_indexs[n]).heros;
            InfoExpedition _expedition = DicExpedition.GetInfo(_indexs[n]);
            List<Data_Item> _itemList = Expedition_Reward_Chance(_indexs[n]);
            for (int i = 0; i < _itemList.Count; i++) {
                _items.Add(_itemList[i]);
            }

            DataManager.ins.EndExpedition(_indexs[n]);
            int _time = DicExpedition.GetInfo(_indexs[n]).time;
            ins.SetExpedition(_indexs[n], _time, _heros);
        }
        UiItemsGet.ins.In_BringIn(_items);
        UiExpedition.ins.SetMapItems();
        ins.TimerRoutine();

        OnEvent();
    }
    public void Expedition_All_Complete(List<int> _indexs) {
        List<Data_Item> _items = new List<Data_Item>();
        for (int n = 0; n < _indexs.Count; n++) {
            List<Data_Item> _itemList = Expedition_Reward_Chance(_indexs[n]);
            for (int i = 0; i < _itemList.Count; i++) {
                _items.Add(_itemList[i]);
            }

            DataManager.ins.EndExpedition(_indexs[n]);
        }
        UiItemsGet.ins.In_BringIn(_items);
        UiExpedition.ins.SetMapItems();
        ins.TimerRoutine();
        OnEvent();
    }

    void Co_Expedition_Gain_FromDogam(int _index, Action _onFinish) {
        InfoExpedition _expedition = DicExpedition.GetInfo(_index);
        UiItemsGet.ins.In_BringIn(Expedition_Reward_Chance(_index));

        DataManager.ins.EndExpedition(_index);

        //에이전트 카운트
        ExpeditionManager.expeditionAbleCount = 0;

        OnEvent();
        if (_onFinish != null) {
            _onFinish();
        }
    }

    /// <summary>
    /// Random.Range(0, 10) gives ten equal outcomes: 0–4 grant grade-up stones and 5–9 grant skill
    /// points, so each has a 50% chance.
    /// </summary>
    List<Data_Item> Expedition_Reward_Chance(int _index) {
        //보상 아이템
        DataManager.GetExpeditionInfo getExpedition = DataManager.ins.GetExpedition(_index);
        //획득 아이템 (SSS) , 진급의 돌이 1개만 나오는 문제가 해결됨  (08.06)
        List<Data_Item> _items = new List<Data_Item>();

        int _rndRat = UnityEngine.Random.Range(0, 10);

        //던전 보상 획득량 두배 세명
        float _ratio = 1;
        // If several hot-time events of type 2 are active, the last one in the list sets the
        // ratio.
        for (int i = 0; i < UiHotTimeEvent.ins.hottimes.Count; i++) {
            if (UiHotTimeEvent.ins.hottimes[i].event_type == 2) {
                _ratio = UiHotTimeEvent.ins.hottimes[i].value;
            }
        }

        switch (_rndRat) {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4: {
                int _stone;

                int gatestone = 75 + AddHerosStar(getExpedition.heros);
                int _ex = Synergy_Expedition_Hero(_index, getExpedition.heros);

                // Integer math: hero stars totalling 5 give 80 base; 2 recommended heroes give 80
                // + 80*20/100 = 96.
                _stone = gatestone + (gatestone * (_ex * 10) / 100);

                DataManager.ins.PlusGradeStone((BigInt)_stone);
                _items.Add(Data_Item.Make(ItemType.GradeUpStone, 0, _stone));

                if (_ratio != 1) {
                    // The event bonus is the scaled amount minus the base, credited and listed as
                    // a separate item.
                    int _evRatio = PUtil.Int_Multiple_Float(_stone, _ratio) - _stone;
                    DataManager.ins.PlusGradeStone((BigInt)_evRatio);
                    _items.Add(Data_Item.Make(ItemType.GradeUpStone, 0, _evRatio));
                }
                break;
            }
            case 5:
            case 6:
            case 7:
            case 8:
            case 9: {
                int _point;

                int skillpoint = DicExpedition.GetInfo(_index).sp_count + AddHerosStar(getExpedition.heros);
                int ex = Synergy_Expedition_Hero(_index, getExpedition.heros);
                _point = skillpoint + (skillpoint * (ex * 10) / 100);

                DataManager.ins.PlusSkillPoint((BigInt)_point);
                _items.Add(Data_Item.Make(ItemType.SkillPoint, 0, _point));

                if (_ratio != 1) {
                    int _evPoint = PUtil.Int_Multiple_Float(_point, _ratio) - _point;
                    DataManager.ins.PlusSkillPoint((BigInt)_evPoint);
                    _items.Add(Data_Item.Make(ItemType.SkillPoint, 0, _evPoint));
                }
                break;
            }
        }

        return _items;
    }
    public void OnEvent() {
        GameEvent.ins.EventExpedition_ChangedProcess();
    }
    public void TimerRoutine() {
        // Stops existing timers and zeroes the counter first, so restarting does not count an
        // expedition twice.
        StopAllCoroutines();
        expeditionAbleCount = 0;
        foreach (var item in DataManager.ins.dic_expedition_endTime) {
            StartCoroutine(Co_ExpeditionTimer(item.Value));
        }
    }
    public double AverageGrade(List<int> _heros) {
        double _backGrade = 0;
        for (int i = 0; i < _heros.Count; ++i) {
            _backGrade += DataManager.ins.GetUnitRating(_heros[i]);
        }
        // An empty list gives 0.0/0, which is NaN.
        _backGrade /= _heros.Count;

        return _backGrade;
    }
    //파견 수익에 추가 수치
    public static int AddHerosStar(List<int> _heros) {
        int _backStar = 0;

        for (int i = 0; i < _heros.Count; ++i) {
            _backStar += DataManager.ins.GetHeroStar(_heros[i]);
        }

        return _backStar;
    }
    //파견 수익에 추가 수치
    public int Synergy_Expedition_Hero(int _index, List<int> _heros) {
        int _ret = 0;

        //추천영웅 리스트
        InfoExpedition _exInfo = DicExpedition.GetInfo(_index);
        // Counts matching pairs, so a hero id repeated in either list adds more than once.
        for (int i = 0; i < _exInfo.rewardHeroes.Count; ++i) {
            for (int j = 0; j < _heros.Count; ++j) {
                if (_exInfo.rewardHeroes[i].heroId == _heros[j]) {
                    _ret++;
                }
            }
        }

        return _ret;
    }

    public List<RewardHero> Get_Recommend_Expedition_Hero(int _index) {
        InfoExpedition _exInfo = DicExpedition.GetInfo(_index);
        return _exInfo.rewardHeroes;
    }

    IEnumerator Co_ExpeditionTimer(DateTime _endTime) {
        // An end time already past counts at once; otherwise it waits in real time, unaffected by
        // timeScale, before counting and firing the event.
        if (DateTime.Compare(_endTime, PRealDate.Time) < 0) {
            ExpeditionManager.expeditionAbleCount++;
            OnEvent();
            yield break;
        }
        var _span = _endTime - PRealDate.Time;
        yield return new WaitForSecondsRealtime((float)_span.TotalSeconds);
        ExpeditionManager.expeditionAbleCount++;
        OnEvent();
    }
}
