/*
 * Turns a relic id into one piece of relic UI, with the inspector-chosen updateType deciding what
 * is shown. UpdateDisplay sends the id to a matching private renderer. Each renderer reads table
 * data from DicRelic and player progress (level, held and required pieces, level-up checks) from
 * RelicManager.ins. It then writes the result into a label, a sprite or a goTrue/goFalse pair.
 * Renderers that call AttachLabel fall back to a UILabel on this GameObject when none is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public enum AntRelicUpdateType
{
    NAME,
    GRADE,
    LEVEL,
    LEVEL_LV,
    PIECE,
    PIECE_UPGRADE,
    ACTIVE_MAX,
    ACTIVE_LEVEL_UP,
    LEVEL_NAME,
    PIECE_CURRENT_TOTAL_BRACE,
    ICON,
    PIECE_DESC,
    PIECE_UPGRADE_DESC,
    RELIC_ABILITY_DESC,
    NOTICE_POSITION_CAN_UPGRADE,
}


public class AntRelic : MonoBehaviour, IUpdateDisplay
{
    public AntRelicUpdateType updateType;
    bool mInitlized = false;
    public UILabel lbTarget;
    public UISprite stTarget;

    public GameObject goTrue;
    public GameObject goFalse;
    
    public GameObject extraGo1;
    public GameObject extraGo2;
    /// <summary>
    /// Apply position matched against each relic's apply_position in NOTICE_POSITION_CAN_UPGRADE
    /// mode; extraGo1 is the marker that mode toggles.
    /// </summary>
    public int extraInt;
    
    List<GameObject> mHoldingItems = new List<GameObject>();
    
    /// <summary>
    /// _n is passed on as a relic id, except in the position-notice mode, which ignores it and
    /// scans the table by extraInt.
    /// </summary>
    public void UpdateDisplay(int _n)
    {
        mInitlized = true;
        switch (updateType)
        {
            case AntRelicUpdateType.NAME: UpdateDisplay_Name(_n); break;
            case AntRelicUpdateType.GRADE: UpdateDisplay_Grade(_n); break;
            case AntRelicUpdateType.LEVEL: UpdateDisplay_Level(_n); break;
            case AntRelicUpdateType.LEVEL_LV: UpdateDisplay_LevelLv(_n); break;
            case AntRelicUpdateType.PIECE: UpdateDisplay_Piece(_n); break;
            case AntRelicUpdateType.PIECE_UPGRADE: UpdateDisplay_PieceUpgrade(_n); break;
            case AntRelicUpdateType.ACTIVE_MAX: UpdateDisplay_ActiveMax(_n); break;
            case AntRelicUpdateType.ACTIVE_LEVEL_UP: UpdateDisplay_ActiveLevelUp(_n); break;
            case AntRelicUpdateType.LEVEL_NAME: UpdateDisplay_LevelName(_n); break;
            case AntRelicUpdateType.PIECE_CURRENT_TOTAL_BRACE: UpdateDisplay_PieceCurrentTotalBrace(_n); break;
            case AntRelicUpdateType.ICON: UpdateDisplay_Icon(_n); break;
            case AntRelicUpdateType.PIECE_DESC: UpdateDisplay_PieceDesc(_n); break;
            case AntRelicUpdateType.PIECE_UPGRADE_DESC: UpdateDisplay_PieceUpgradeDesc(_n); break;
            case AntRelicUpdateType.RELIC_ABILITY_DESC: UpdateDisplay_RelicAbilityDesc(_n); break;
            case AntRelicUpdateType.NOTICE_POSITION_CAN_UPGRADE: Update_PositionCanUpgrade(_n); break;
        }
    }

    /// <summary>
    /// Shows extraGo1 as soon as one relic at position extraInt gets Success from CanLevelUp, and
    /// returns early without scanning the rest. The marker is hidden only if no relic qualifies.
    /// For example, with extraInt 2 and relics at positions 1, 2, 2 where only the last can level
    /// up, the loop reaches the third entry and shows the marker.
    /// </summary>
    void Update_PositionCanUpgrade(int _n)
    {
        if (extraGo1 == null)
            return;

        foreach (var item in DicRelic.dicData)
        {
            if (item.Value.apply_position == extraInt)
            {
                if (RelicManager.ins.CanLevelUp(item.Value.id) == eGameMessage.Success)
                {
                    extraGo1.SetActive(true);
                    return;
                }
            }
        }
        extraGo1.SetActive(false);
    }

    void UpdateDisplay_PieceDesc(int _n)
    {
        if (lbTarget == null)
            return;
        
        // The message text serves as a format string, with the current piece count filling {0}.
        lbTarget.text = string.Format(DicMsg.ToMsg(20296), RelicManager.ins.GetCurrentPiece(_n));
    }

    void UpdateDisplay_PieceUpgradeDesc(int _n)
    {
        if (lbTarget == null)
            return;
        
        lbTarget.text = string.Format(DicMsg.ToMsg(20295), RelicManager.ins.GetUpgradePiece(_n));
    }    

    /// <summary>
    /// Takes the relic's apply position and option_1, asks RelicManager for that option's current
    /// value, and has RelicManager build the text from all three. An unknown id leaves the label as
    /// it was.
    /// </summary>
    void UpdateDisplay_RelicAbilityDesc(int _n)
    {
        var info = DicRelic.GetInfo(_n);
        if (info == null)
            return;

        var position = info.apply_position;
        var value    = RelicManager.ins.GetValue(position, info.option_1);

        lbTarget.text = RelicManager.ins.GetAbilityDesc(position, info.option_1, value);
    }
    
    
    void UpdateDisplay_Name(int _n)
    {
        AttachLabel();
        lbTarget.text = DicRelic.GetName(_n);
    }
    
    void UpdateDisplay_Grade(int _n)
    {
        AttachLabel();
    }
    
    void UpdateDisplay_Level(int _n)
    {
        AttachLabel();
        lbTarget.text = RelicManager.ins.GetCurrentLevel(_n).ToString();
    }
    
    /// <summary>
    /// Prefixes Msg.Lv to the current level. This mode does not call AttachLabel, so lbTarget must
    /// already be assigned.
    /// </summary>
    void UpdateDisplay_LevelLv(int _n)
    {
        lbTarget.text = Msg.Lv + RelicManager.ins.GetCurrentLevel(_n);
    }    

    void UpdateDisplay_Piece(int _n)
    {
        AttachLabel();
        lbTarget.text = RelicManager.ins.GetCurrentPiece(_n).ToString();
    }

    void UpdateDisplay_PieceUpgrade(int _n)
    {
        AttachLabel();
        lbTarget.text = RelicManager.ins.GetUpgradePiece(_n).ToString();
    }

    /// <summary>
    /// Held versus required pieces: 3 held and 10 needed gives "(3 / 10)".
    /// </summary>
    void UpdateDisplay_PieceCurrentTotalBrace(int _n)
    {
        AttachLabel();
        
        var v1 = RelicManager.ins.GetCurrentPiece(_n);
        var v2 = RelicManager.ins.GetUpgradePiece(_n);

        lbTarget.text = $"({v1} / {v2})";
    }

    /// <summary>
    /// dicData is indexed directly, so the id must exist in the table. MakePixelPerfect resizes the
    /// sprite to the new image's native size.
    /// </summary>
    void UpdateDisplay_Icon(int _n)
    {
        stTarget.spriteName = DicRelic.dicData[_n].icon_name;
        stTarget.MakePixelPerfect();
    }

    /// <summary>
    /// Always shows goFalse and hides goTrue, whatever the id.
    /// </summary>
    void UpdateDisplay_ActiveMax(int _n)
    {
        PUtil.SetActive(goTrue, false);
        PUtil.SetActive(goFalse, true);
    }

    /// <summary>
    /// Only a Success result from CanLevelUp shows goTrue; any other message shows goFalse.
    /// </summary>
    void UpdateDisplay_ActiveLevelUp(int _n)
    {
        if (RelicManager.ins.CanLevelUp(_n) == eGameMessage.Success)
        {
            PUtil.SetActive(goTrue, true);
            PUtil.SetActive(goFalse, false);
        }
        else
        {
            PUtil.SetActive(goTrue, false);
            PUtil.SetActive(goFalse, true);
        }
    }

    /// <summary>
    /// Level 3 gives "Lv3 " followed by the table name.
    /// </summary>
    void UpdateDisplay_LevelName(int _n)
    {
        AttachLabel();
        
        var level = RelicManager.ins.GetCurrentLevel(_n);
        var name  = DicRelic.GetName(_n);
        
        lbTarget.text = $"Lv{level} {name}";
    }

    /// <summary>
    /// A label assigned in the inspector wins over one found on this GameObject.
    /// </summary>
    void AttachLabel()
    {
        if (lbTarget == null)
        {
            lbTarget = GetComponent<UILabel>();
        }
    }
}
