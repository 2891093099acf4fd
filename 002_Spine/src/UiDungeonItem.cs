/*
 * One row of the dungeon list, tied to a dungeon id. Ticket and jewel entry hand off to GameScene.
 * The sweep path builds a reward from the dungeon's last stage, opens UiDungeonResult, and through
 * its callback gives the normal or doubled reward and refreshes the list. The isInto_Jem flag
 * carries a jewel-paid sweep from the confirmation dialog to BtnIntoSubjugation so no ticket is
 * taken. The flag is reset once the reward is handled or the jewel check fails.
 */
using System.Collections.Generic;
using UnityEngine;

// 보궁 1개의 아이템
// 보물상자(티켓으로 공략, 보석으로 공략)

public class UiDungeonItem : MonoBehaviour
{
    public int dungeonId { get; private set; }

    DungeonReward reward;

    bool isInto_Jem = false;



    public void SetId(int _id)
    {
        dungeonId = _id;
    }

    public void UpdateDisplay()
    {
        PUtil.UpdateDisplayAll(transform, dungeonId);

    }


    public void BtnIntoTicket()
    {
        GameScene.ins.Try_IntoDungeon(ItemType.DungeonTicket, dungeonId);
    }

    public void BtnIntoSubjugation()
    {
        int stage = DataManager.ins.Get_Dungeon_Last_Stage(dungeonId);
        reward = DungeonManager.ins.MakeReward(stage, dungeonId);

        UiDungeonResult.ins.BringIn(GetDungeonItem_Subjugation);

        // The ticket is taken as soon as the result panel opens, before any reward option is
        // picked.
        if (isInto_Jem == false)
        {
            TicketManager.ins.MinusDungeonTicket(1);
        }
    }

    public void GetDungeonItem_Subjugation(UiDungeonResult.ResultType _result)
    {
        // 보상 정보
        List<Data_Item> list_info = new List<Data_Item>();



        if (_result == UiDungeonResult.ResultType.Normal)
        {
            UiDungeonResult.ins.DissMiss();

            list_info.Add(Data_Item.Make(reward.rewardType, reward.rewardId, reward.rewardCount));

            IxvedexReward.GiveItem(reward.rewardType, reward.rewardId, reward.rewardCount);
        }
        else if (_result == UiDungeonResult.ResultType.UseJem)
        {
            // When jewels are short, the result panel stays open and the items popup below
            // receives an empty list.
            if (DataManager.ins.jewel.value < reward.rewardGain2MultiJem)
            {
                UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20153));
                UiAsk.ins.BringIn();
            }
            else
            {
                // Doubles the count (for example, 5 becomes 10) before the item is listed and
                // given.
                reward.rewardCount *= 2;
                DataManager.ins.MinusJewel(DungeonManager.rewardGain2MultiJem);
                UiDungeonResult.ins.DissMiss();

                list_info.Add(Data_Item.Make(reward.rewardType, reward.rewardId, reward.rewardCount));

                IxvedexReward.GiveItem(reward.rewardType, reward.rewardId, reward.rewardCount);
            }
        }

        // 아이템 받음 UI
        UiItemsGet.ins.In_BringIn(list_info);


        if(isInto_Jem) isInto_Jem = false;

        // 던전 메인 UI
        UiDungeon.ins.UpdateDisplay();
    }



    public void BtnIntoJem()
    {
        GameScene.ins.Try_IntoDungeon(ItemType.Jem, dungeonId);
    }
    public void BtnIntoJem_Subjugation()
    {
        UiAsk.ins.SetInfo_YesNo(string.Format(DicMsg.ToMsg(20398), TicketManager.ins.GetDungeonTicketJem(), DicMsg.ToMsg(20482)));
        UiAsk.ins.BringIn((eAskResult _result) =>
        {
            if (_result == eAskResult.YES)
            {
                isInto_Jem = true;
                Try_IntoDungeon_CheckItem_Jem_Subjugation();
            }

        });
    }
    void Try_IntoDungeon_CheckItem_Jem_Subjugation()
    {
        // Too few jewels clears the flag and shows a message. Otherwise the cost is spent first,
        // and the sweep then skips the ticket.
        if (DataManager.ins.jewel.value < TicketManager.ins.GetDungeonTicketJem())
        {
            isInto_Jem = false;
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20153));
            UiAsk.ins.BringIn();
        }
        else
        {
            GameScene.ins.SpendJemForDungeon(TicketManager.ins.GetDungeonTicketJem());
            BtnIntoSubjugation();
        }
    }


}
