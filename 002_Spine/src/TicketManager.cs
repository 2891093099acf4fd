/*
 * Keeps a single persistent instance that tracks dungeon entry tickets and the gem-entry count,
 * both stored on DataManager. Create builds it on a new GameObject that survives scene loads.
 * Initlize_Once acts only on its first call per instance: if OneDayManager reports a new day, it
 * raises tickets to at least five, resets the dungeon last stage and zeroes the gem-entry count.
 */
using UnityEngine;

public class TicketManager : MonoBehaviour {
    public static TicketManager ins { get; private set; }
    
    private bool mInitlized;
    
    public static TicketManager Create() {
        if(ins == null) {
            GameObject obj = new GameObject ("TicketManager");
            DontDestroyOnLoad (obj);
            ins = obj.AddComponent<TicketManager>( );
        }
        return ins;
    }
    
    private void OnDestroy()
    {
        if(ins == this)
        {
            ins = null;
        }
    }
    
    public void Initlize_Once(){
		if(mInitlized){
			return;
		}
		
		mInitlized = true;
		if(OneDayManager.ins.isNextDay){
			SetTicketFull();
			SetDungeonIntoCountByJem_Zero();
		}
	}
    
    
    const string KEY_DUNGEON_TICKET = "LOCALPLAYER_DUNGEON_TICKET";
	
	//	티켓 체크 (게임 최초 플레이시 값이 -1로 셋팅됨...)
	void CheckTicket(){
		if(DataManager.ins.dungeonTicket == -1){
			DataManager.ins.dungeonTicket = 5;
		}
	}
	
	public int GetDungunTicket(){
		CheckTicket();
		return DataManager.ins.dungeonTicket;
	}
	
	//	보석 이용 던전 입장 티켓 구매 가격 (150 + (50 * 던전보석으로입장회수) );
	public int GetDungeonTicketJem(){
		// Each gem entry adds 50 to the price, so after two gem entries it is 150 + 100 = 250.
		return 150 + (50 * DataManager.ins.dungeonIntoCountByJem);
	}
	
	
	public bool HasTicket(){// 티켓 보유 여부
		CheckTicket();
		// Reading through GetDungunTicket turns the -1 first-play value into 5, so a new player
		// counts as holding tickets.
		if(GetDungunTicket() > 0){
			return true;
		}
		return false;
	}
	public void MinusDungeonTicket(int _count = 1){//티켓 사용	
		DataManager.ins.dungeonTicket -= _count;
	}
	public void PlusDungeonTicket(int _count){
		DataManager.ins.dungeonTicket += _count;
	}
	
	
	public void SetDungeonIntoCountByJem_Zero(){//보석으로 입장 카운트 리셋
		DataManager.ins.dungeonIntoCountByJem = 0;
	}
	
	
	public void SetTicket(int _n){// 특정수로 설정
		
		DataManager.ins.dungeonTicket = _n;
	}
	
	public void SetTicketFull(){//5장되게 설정
		// This only raises the count, so a player holding 7 keeps 7.
		if(DataManager.ins.dungeonTicket < 5){
			DataManager.ins.dungeonTicket = 5;
		}
       DataManager.ins.Reset_Dungeon_Last_Stage();

    }
}
