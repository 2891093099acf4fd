/*
 * Displays one reward item by loading a per-type prefab from Resources as a child of this object.
 * For hero pieces and relics, it points sprite_1 at the prefab's icon, then fills in a count or
 * free text and a localized name. UpdateItem runs ReadyResources, then FindWidet, then records the
 * type and id, then Update_Each. The prefab is only replaced when the item type changes.
 * lastUpdateType starts at ItemType's default value, so a first call with that type keeps whatever
 * holdItem was set in the Inspector.
 */
using UnityEngine;

public class AntItem2 : MonoBehaviour
{
    public GameObject holdItem;
    /// <summary>
    /// Stores the type of the current prefab. ReadyResources compares against it to decide whether
    /// to reload, and UpdateCount uses it to choose a number or a time format.
    /// </summary>
    ItemType lastUpdateType;
    public UILabel lbCount;
    public UILabel lbName;
    int lastUpdateId;

    /// <summary>
    /// For hero pieces and relics, FindWidet reassigns this to a child sprite of the loaded prefab.
    /// </summary>
    public UISprite sprite_1;



    

    public void UpdateItem( ItemType _type, int _id, string _ment )
    {
        // The prefab and icon must be set up before the text, because UpdateCount reads the
        // lastUpdateType recorded here.
        UpdateItem(_type, _id);
        UpdateMent(_ment);

        UpdateItemName(_type, _id);

    }

    public void UpdateItem( ItemType _type, int _id, BigInt _count  )
    {
        UpdateItem(_type, _id);
        UpdateCount(_count);

        UpdateItemName(_type, _id);
    }

    /// <summary>
    /// Hero pieces use their id as a message id, and relics ask DicRelic for the name. Unlisted
    /// types clear the label.
    /// </summary>
    void UpdateItemName( ItemType _type, int _id )
    {
        if( lbName == null )
        {
            return;
        }

        switch( _type )
        {
            case ItemType.Gold:
                {
                    lbName.text = DicMsg.ToMsg(Msg.GOLD);
                }
                break;
            case ItemType.Jem:
                {
                    lbName.text = DicMsg.ToMsg(20277);
                }
                break;
            case ItemType.GradeUpStone:
                {
                    lbName.text = DicMsg.ToMsg(20027);
                }
                break;
            case ItemType.SkillPoint:
                {
                    lbName.text = DicMsg.ToMsg(Msg.SKILL_POINT);
                }
                break;


            case ItemType.HeroPiece:
                {
                    lbName.text = DicMsg.ToMsg(_id);
                }
                break;
            case ItemType.Relic:
                {
                    lbName.text = DicRelic.GetName(_id);
                }
                break;
            case ItemType.DungeonTicket:
                {
                    lbName.text = DicMsg.ToMsg(Msg.DUNGEON_TICKET);
                }
                break;

            case ItemType.GameSpeed:
                {
                    lbName.text = DicMsg.ToMsg(20162);
                }
                break;

            case ItemType.GameSpeed3:
                {
                    lbName.text = DicMsg.ToMsg(20163);
                }
                break;

            case ItemType.BuffAtkUp10:
                {
                    lbName.text = DicMsg.ToMsg(20164);
                }
                break;

            case ItemType.SkillCoolDown2:
                {
                    lbName.text = DicMsg.ToMsg(20165);
                }
                break;

            case ItemType.Auto_LevelUp:
                {
                    lbName.text = DicMsg.ToMsg(20166);
                }
                break;

            case ItemType.Auto_SingleBattle:
                {
                    lbName.text = DicMsg.ToMsg(20167);
                }
                break;

            case ItemType.Auto_SkipAds:
                {
                    lbName.text = DicMsg.ToMsg(20168);
                }
                break;

            case ItemType.Auto_RndItem:
                {
                    lbName.text = DicMsg.ToMsg(20169);
                }
                break;

            default:
                {
                    lbName.text = string.Empty;
                }
                break;
        }
    }
    

    void UpdateItem( ItemType _type, int _id )
    {
        // Order matters. FindWidet searches the prefab that ReadyResources has just created.
        ReadyResources( _type );
        FindWidet(_type);

        lastUpdateType = _type;
        lastUpdateId = _id;
        
                

        Update_Each();

        if( _type == ItemType.HeroPiece )
        {
            UpdateFace(_id);
        }

    }

    void Update_Each()
    {
        switch( lastUpdateType )
        {
            case ItemType.HeroPiece:
                {
                    UpdateFace(lastUpdateId);
                }
                break;

            case ItemType.Relic:
                {
                    UpdateRelic( lastUpdateId );
                }
                break;
        }
    }

    void UpdateFace( int _heroId )
    {
        if( sprite_1 != null )
        {
            sprite_1.spriteName = IxvedexSpriteName.GetHeroFaceSmall(_heroId);
        }
    }

    void UpdateRelic( int _relicId )
    {
        if( sprite_1 != null )
        {
            sprite_1.spriteName = IxvedexSpriteName.GetRelicSpriteName(_relicId);
        }
    }



    void UpdateMent( string _ment )
    {
        if( lbCount != null )
        {
            lbCount.text = _ment;
        }
    }

    void UpdateCount( BigInt _count )
    {
        // Example: a GameSpeed count shows as a duration through ToTimeDesc, while a Gold count
        // uses ToGameDisplay. Auto_SkipAds is not in the time list and shows a plain number.
        if( _count != null && lbCount != null )
        {
            switch( lastUpdateType )
            {
                case ItemType.GameSpeed:
                case ItemType.BuffAtkUp10:
                case ItemType.GameSpeed3:
                case ItemType.SkillCoolDown2:
                case ItemType.Auto_LevelUp:
                case ItemType.Auto_SingleBattle:
                case ItemType.Auto_RndItem:
                {
                    lbCount.text = ToTimeDesc(_count);
                }
                break;

                default:
                   lbCount.text = _count.ToGameDisplay();
                 break;
            }

            
        }
    }

    /// <summary>
    /// Uses the thresholds 60 and 60 * 24 = 1440. A value under 60 is shown as is with suffix
    /// 20354, a value under 1440 is divided by 60 with suffix 20355, and anything larger is divided
    /// by 1440 with suffix 20356. Example: 150 takes the second branch and shows 150 / 60.
    /// </summary>
    string ToTimeDesc( BigInt _count )
    {
        if( _count < 60 )
        {
            return string.Format("{0}{1}", _count, DicMsg.ToMsg(20354));
        }


        if( _count < (60 * 24) )
        {
            return string.Format("{0}{1}", _count / 60, DicMsg.ToMsg(20355));
        }


        return string.Format("{0}{1}", _count / 60 / 24, DicMsg.ToMsg(20356));
    }

    void ReadyResources( ItemType _type )
    {        
        // The same type keeps its prefab, so only the sprite and text are refreshed.
        if( lastUpdateType == _type )
        {
            return;
        }

        if( holdItem != null )
        {
            // DestroyImmediate removes the old prefab at once, so it cannot remain beside the new
            // one during this frame.
            DestroyImmediate(holdItem);
        }

        string resourceName = ToResourceName(_type);

        // Example: ItemType.Relic loads "item/ItemRelic". If no prefab is found, the method
        // returns without creating a child.
        GameObject goSource = Resources.Load<GameObject>("item/"+resourceName);

        if( goSource == null )
        {
            return;
        } 

        holdItem = Instantiate( goSource, transform);
    }

    /// <summary>
    /// Both GameSpeed and GameSpeed3 share one prefab. Unmapped types return string.Empty.
    /// </summary>
    public static string ToResourceName( ItemType _type )
    {
        switch( _type )
        {
            case ItemType.Gold:
                {
                    return "ItemGold";
                }
            case ItemType.HeroPiece:
                {
                    return "ItemFace";
                }
            case ItemType.Jem:
                {
                    return "ItemJem";
                }
            case ItemType.GradeUpStone:
                {
                    return "ItemGradestone";
                }
            case ItemType.SkillPoint:
                {
                    return "ItemSkillPoint";
                }
            case ItemType.HeroPieceRandom:
                {
                    return "ItemHeroRandom";
                }
            case ItemType.Relic:
                {
                    return "ItemRelic";
                }
            case ItemType.RelicRandom:
                {
                    return "ItemRelicRandom";
                }

            case ItemType.GameSpeed:
            case ItemType.GameSpeed3:
                {
                    return "ItemGameSpeed";
                }
            case ItemType.LoginRewardHeros:
                {
                    return "ItemLoginRewardHeros";
                }
            case ItemType.DungeonTicket:
                {
                    return "ItemDungeonTicket";
                }
            case ItemType.BuffAtkUp10:
                {
                    return "ItemBuffAtkUp10";
                }
            case ItemType.SkillCoolDown2:
                {
                    return "ItemSkillCooldown2";
                }

            case ItemType.Auto_SingleBattle:
                {
                    return "Item_Auto_SingleBattle";
                }

            case ItemType.Auto_LevelUp:
                {
                    return "Item_Auto_LevelUp";
                }

            case ItemType.Auto_SkipAds:
                {
                    return "Item_Auto_SkipAds";
                }

            case ItemType.Auto_RndItem:
                {
                    return "Item_Auto_RndItem";
                }



                
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// The loaded prefab must contain a child named "face" for hero pieces or "icon" for relics
    /// that carries a UISprite. Other types keep the previous sprite_1.
    /// </summary>
    void FindWidet( ItemType _type )
    {
        switch( _type )
        {
            case ItemType.HeroPiece:
                {
                    sprite_1 = holdItem.transform.Find("face").GetComponent<UISprite>();
                }
                break;

            case ItemType.Relic:
                {
                    sprite_1 = holdItem.transform.Find("icon").GetComponent<UISprite>();
                }
                break;
        }
    }
}
