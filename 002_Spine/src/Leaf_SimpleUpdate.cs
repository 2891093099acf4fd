/*
 * Writes one game value, chosen by updateType, into a UILabel, and can pass it through
 * speicalFormat. UpdateDisplay is the entry point. When keepUpdating is set, the first call starts
 * a coroutine that calls UpdateDisplay(0) every updateInterval seconds of real time.
 * mActiveUpdateing keeps that to one loop and is cleared on disable, so the next UpdateDisplay
 * after re-enabling restarts it. Some handlers write to the label from GetComponent directly and
 * skip speicalFormat; the others go through SetText.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class Leaf_SimpleUpdate : MonoBehaviour, IUpdateDisplay{
	public UpdateType updateType;
	public float updateInterval = 1.0f;
	public bool keepUpdating;
	public string speicalFormat;

	public UILabel lb;

	/// <summary>
	/// True while the refresh loop runs; OnDisable clears it because Unity halts coroutines when
	/// the object is disabled.
	/// </summary>
	private bool mActiveUpdateing;

	#region IUpdateDisplay implementation

	private void Awake() {
		AttachLabel();
	}

	private void AttachLabel() {
		if ( lb==null ) {
			lb = GetComponent<UILabel>();
		}
	}

	/// <summary>
	/// The argument is not read; the loop passes 0.
	/// </summary>
	public void UpdateDisplay( int _n ) {
		AttachLabel();
		
		switch ( updateType ) {
		case UpdateType.CURRENT_STAGE:
			Update_Current_Stage();
			break;
		case UpdateType.CURRENT_SKILL_POINT:
			Update_Current_SkillPoint();
			break;
		case UpdateType.CURRENT_LEADER_NAME:
			Update_Current_LeaderName();
			break;
		case UpdateType.CURRENT_RANKING:
			Update_Current_Ranking();
			break;
		case UpdateType.REBIRTH_REWARD_SKILLPOINT:
			Update_Rebirth_Reward_SkillPoint();
			break;
		case UpdateType.REBIRTH_COUNT:
			Update_Rebirth_Count();
			break;
		case UpdateType.REBIRTH_GOLD_PLUS:
			Update_Rebirth_GoldPlus();
			break;
		case UpdateType.REBIRTH_GET_SKILLPOINT_NORMAL:
			Update_Rebirth_GetSKillPoint();
			break;
		case UpdateType.REBIRTH_GET_SKILLPOINT_ADS_SP:
			Update_Rebirth_GetSkillPointAdsSp();
			break;
		case UpdateType.REBIRTH_GET_SKILLPOINT_JEM:
			Update_Rebirth_GetSkillPointJem();
			break;
		case UpdateType.REBIRTH_GET_GRADESTONE_NORMAL:
			Update_Rebirth_GetGradeStone();
			break;
		case UpdateType.REBIRTH_GET_GRADESTONE_ADS:
			Update_RebirthGetGradeStoneAds();
			break;
		case UpdateType.REBIRTH_GET_GRADESTONE_JEM:
			Update_RebirthGetGradeStoneJem();
			break;
		case UpdateType.REBIRTH_GET_BONUS_DESC:
			Update_RebirthGetBonusDesc();
			break;
		case UpdateType.REBIRTH_DESC_LEADER_MENT:
			Update_RebirthDescLeaderMent();
			break;
		case UpdateType.LEADER_LEVEL:
			Update_Leader_Level();
			break;
		case UpdateType.RANKING_REWARD_GRADE_STONE:
			Update_Ranking_Reward_GradeStone();
			break;
		case UpdateType.GOOLD_ID_DISPLAY:
			Update_GoogleIdDisplay();
			break;
		default:
			break;
		}

		// This runs on every update, including those from the loop, but the flag makes every call
		// after the first one a no-op.
		if ( keepUpdating ) {
			StartUpdating();
		}
	}

	#endregion

	#region UpdateStep

	private void StartUpdating() {
		// Unity cannot start a coroutine on an inactive object; the flag then stays false, so a
		// call after the object is activated can still start the loop.
		if ( mActiveUpdateing == false && gameObject.activeInHierarchy ) {
			mActiveUpdateing = true;
			StartCoroutine( Routine_UpdateDisplay() );
		}
	}

	private IEnumerator Routine_UpdateDisplay() {
		while ( true ) {
			// The wait comes first, because the caller has just refreshed; with updateInterval 1.0
			// the loop refreshes at 1 s, 2 s and so on.
			yield return new WaitForSecondsRealtime( updateInterval );
			UpdateDisplay( 0 );
		}
	}

	void OnDisable() {
		mActiveUpdateing = false;
	}

	#endregion

	/// <summary>
	/// This reads the UILabel on this object rather than lb and writes the raw number, so
	/// speicalFormat does not apply.
	/// </summary>
	private void Update_Current_Stage() {
		UILabel lb = GetComponent<UILabel>();

		if ( lb != null ) {
			lb.text = DataManager.ins.stage.ToString();
		}
	}

	private void Update_Current_SkillPoint() {
		SetText( DataManager.ins.skillPoint.ToString() );
	}

	private void Update_Current_LeaderName() {
		UILabel lb = GetComponent<UILabel>();
		
		if ( lb != null ) {
			lb.text = IxvedexLeader.GetLeaderName();
		}
	}

	public void Update_Current_Ranking() {
		if ( RankingManager.HasRank() ) {
			SetText( RankingManager.playerRank.ToString() );
		} else {
			SetText( DicMsg.ToMsg( EMsg.LBS_RANK_INVALID_RANK ) );
		}
	}

	private void Update_Rebirth_Reward_SkillPoint() {
		UILabel lb = GetComponent<UILabel>();
		
		if ( lb != null ) {
			// Prefixes the count with "x", so 12 shows as "x12"; speicalFormat is not used.
			lb.text = "x" + IxvedexRebirth.CalculateSkillPoint().ToString();
		}
	}

	private void Update_Rebirth_Count() {
		SetText( DataManager.ins.rebirthCount.ToString() );
	}

	private void Update_Rebirth_GoldPlus() {
		SetText( IxvedexDesc.RebirthGoldPlus() );
	}

	private void Update_Rebirth_GetSKillPoint() {
		SetText( IxvedexRebirth.ins.lastGetSkillPoint.ToString() );
	}

	private void Update_Rebirth_GetSkillPointAdsSp() {
		// Passes the base points and the bonus as {0} and {1}; with the format "{0} (+{1})", 30
		// and 5 show as "30 (+5)".
		SetText( IxvedexRebirth.ins.lastGetSkillPoint.ToString(), IxvedexRebirth.ins.lastGetSkillPointBonus.ToString() );
	}

	private void Update_Rebirth_GetSkillPointJem() {
		// The gem variant shows the same two values as the ads variant.
		Update_Rebirth_GetSkillPointAdsSp();
	}

	private void Update_Rebirth_GetGradeStone() {
	}

	private void Update_RebirthGetGradeStoneAds() {
	}

	private void Update_RebirthGetGradeStoneJem() {
		Update_Rebirth_GetGradeStone();
	}

	private void Update_RebirthGetBonusDesc() {
		StringBuilder sb = new StringBuilder();

		// Only a positive bonus adds text; otherwise SetText receives an empty string.
		if ( IxvedexRebirth.ins.lastGetSkillPointBonus > 0 ) {
			sb.Append( string.Format( DicMsg.ToMsg( EMsg.REBIRTH_REWARD_SKILLPOINT_BOUNS_FR_GRADE_STONE ), IxvedexRebirth.ins.lastGetSkillPointBonus ) );
		}

		SetText( sb.ToString() );
	}

	private void Update_RebirthDescLeaderMent() {
		if ( IxvedexLeader.HasLeader() ) {
			// Positions 1 to 4 each have a message; any other position leaves the label unchanged.
			switch ( IxvedexLeader.GetPosition() ) {
			case 1:
				SetText( DicMsg.ToMsg( EMsg.REBIRTH_LEADER_MANT_POSITION_1 ) );
				break;
			case 2:
				SetText( DicMsg.ToMsg( EMsg.REBIRTH_LEADER_MANT_POSITION_2 ) );
				break;
			case 3:
				SetText( DicMsg.ToMsg( EMsg.REBIRTH_LEADER_MANT_POSITION_3 ) );
				break;
			case 4:
				SetText( DicMsg.ToMsg( EMsg.REBIRTH_LEADER_MANT_POSITION_4 ) );
				break;
			default:
				break;
			}
		} else {
			SetText( string.Empty );
		}
	}

	private void Update_Leader_Level() {
		SetText( DataManager.ins.leaderLevel.ToString() );
	}

	/// <summary>
	/// With speicalFormat set to "Stage {0}", "12" becomes "Stage 12"; an empty format writes the
	/// string as it is, and a missing lb writes nothing.
	/// </summary>
	private void SetText( string _str ) {
		if ( lb == null ) {
			return;
		}

		if ( string.IsNullOrEmpty( speicalFormat ) == false ) {
			lb.text = string.Format( speicalFormat, _str );
		} else {
			lb.text = _str;
		}
	}

	/// <summary>
	/// With no format, the two strings are joined directly.
	/// </summary>
	private void SetText( string _str1, string _str2 ) {
		if ( lb == null ) {
			return;
		}

		if ( string.IsNullOrEmpty( speicalFormat ) == false ) {
			lb.text = string.Format( speicalFormat, _str1, _str2 );
		} else {
			lb.text = _str1 + _str2;
		}
	}

	private void Update_Ranking_Reward_GradeStone() {
		UILabel lb = GetComponent<UILabel>();
		
		if ( lb != null ) {
			lb.text = "x" + IxvedexRebirth.CalculateGradetone2( DataManager.ins.bestStageStepRebirth );
		}
	}

	private void Update_GoogleIdDisplay() {
		// Only the Google Play login mode writes text; other modes leave the label unchanged.
		if ( LoginHelper.Mode == LoginMode.GOOGLE_PLAY ) {
			SetText( "Google ID : " + PGoogleGame.Ins.PlayerId );
		}
	}
}
