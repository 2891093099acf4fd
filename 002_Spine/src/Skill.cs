/*
 * Abstract base for skill effect components. Init fetches the skill's data row from DicSkill using
 * the subclass's skillId. The three flag properties read that row, so Init must have run before
 * they are used. Subclasses supply skillId, Stop and Detach. OneShotEffect spawns an active copy
 * of an effect at a position and schedules its removal after the given time.
 */
using UnityEngine;

public abstract class Skill : MonoBehaviour {
	
	
	protected InfoSkill mInfoSkill;									
	
	
	public bool isShowIcon {
		get {
			return mInfoSkill.showIcon;
		}
	}
	
	public bool isLockExchange {
		get {
			return mInfoSkill.lockExchange;
		}
	}
	
	public bool isStopBySingleBattle {
		get {
			return mInfoSkill.stopBySingleBattle;
		}
	}
	

    public abstract ESkill skillId {
        get;
    }
	
	public virtual void Init() {
		
		mInfoSkill = DicSkill.dicData[(int)skillId];
		
	}
	
	#region PUBLIC
	public static void OneShotEffect(GameObject _resEffectObject, float _killTime, Vector3 _position) {
	
		var go = Instantiate(_resEffectObject);
		go.SetActive(true);
		
		go.transform.position = _position;
		
		var dd = go.GetComponent<DelayDestroy>();
		
		if(dd == null) dd = go.AddComponent<DelayDestroy>();
		
		if(!go.activeSelf) go.SetActive(true);
		dd.DelayKill(_killTime);
	}
	
	#endregion
	
	public abstract void Stop();
	public abstract void Detach();
	
}
