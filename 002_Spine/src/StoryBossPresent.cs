/*
 * Tracks a chain of story-boss rewards, with mCurrentIndex pointing into
 * DicStoryBossPresent.dicData. A reward is claimable once its stage's boss is dead, the scenario
 * watch count reaches its rebirth requirement, and the index is not yet completed. GainReward
 * gives hero pieces, records the index and advances through DicStoryBossPresent.GetNextIndex. Only
 * the completed list is saved, and Load derives the current index from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryBossPresent : MonoBehaviour {
	// ========== ins		
	public static StoryBossPresent ins { get; private set; }
	// ==========
	int mCurrentIndex; // 현재 보상 인덱스
	List<int> mCompleteIndexList = new List<int>(); // 완료된 보상
    // ========== 
    const string KEY_STORY_BOSS_COMPLETE = "SBP_completeList4";
	// ==========		

	void Awake() {
		ins = this;
	}

    void OnDestroy() {
        if (ins == this) {
            ins = null;
        }
    }

    public bool HasReward() {
		InfoStoryBossPresent _info = DicStoryBossPresent.dicData[mCurrentIndex];
		if (BossManager.IsBossDeadStage(_info.stage)
            && RebirthScenarioManager.ins.GetScenarioWatchedCountForRanking() >= _info.rebirth) {
            if (!mCompleteIndexList.Contains(mCurrentIndex)) {
                return true; // 보스를 이기고 그 보스가 완료된 보상이 아니라면 보상 가능
            }
		}

		return false;
	}

	public bool HasGoal() {
		if (!mCompleteIndexList.Contains(mCurrentIndex)) {
			return true; // 완료되지 않은 보상이 있으면 이 보상받기 목표 있음
		}
		return false;
	}

	public Data_Item GainReward() {
		// Eligibility is not checked here; the hero and count come from info, the current entry.
		Data_Item _item = Data_Item.Make(ItemType.HeroPiece, info.hero_id, info.number);
		IxvedexReward.GiveItem(ItemType.HeroPiece, _item.id, _item.count);

		mCompleteIndexList.Add(mCurrentIndex); // 완료된 보상 기록
		SetCurrentIndex(DicStoryBossPresent.GetNextIndex(mCurrentIndex)); // 다음 보상으로 변경

		return _item;
	}

	public void Load(PSaveKit _kit) {
		mCompleteIndexList = _kit.GetObject<List<int>>(KEY_STORY_BOSS_COMPLETE, new List<int>());
		int _lastIndex = 0;
		if (mCompleteIndexList.Count > 0) {
			// Uses the last added index, not the largest: for a list of 3, 7, 5 the current index
			// becomes GetNextIndex(5). An empty list uses GetNextIndex(0).
			_lastIndex = mCompleteIndexList[mCompleteIndexList.Count - 1];
		}

		_lastIndex = DicStoryBossPresent.GetNextIndex(_lastIndex);
		SetCurrentIndex(_lastIndex);
	}

	public InfoStoryBossPresent info { get; private set; }
	/// <summary>
	/// Keeps info in step with mCurrentIndex; the index must exist in dicData.
	/// </summary>
	void SetCurrentIndex(int _index) {
		mCurrentIndex = _index;
		info = DicStoryBossPresent.dicData[mCurrentIndex];
	}

	public void Save(PSaveKit _kit) {
		_kit.SetObject(KEY_STORY_BOSS_COMPLETE, mCompleteIndexList);
	}
}
