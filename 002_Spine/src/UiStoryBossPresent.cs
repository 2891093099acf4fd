/*
 * Shows a small panel for the story boss present held by StoryBossPresent.ins, switching between a
 * claim button and a goal description. A PFSM drives it: In_Start works only from the NULL state
 * and picks WAIT_GAIN_REWARD when a reward is ready, SHOW_GOAL when only a goal remains, or
 * DISS_MISS otherwise. While the goal is shown, a coroutine checks every three real-time seconds
 * for a reward and switches to the claim view. Claiming grants the item through UiItemsGet and
 * then moves on to the next goal or closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiStoryBossPresent : MonoBehaviour
{
    private PFSM fsm;
    public Transform body;
    
    [Header("그룹")]
    public GameObject goBtnGain;
    public GameObject goText;

    [Header("얼굴아이콘")]
    public UISprite stFace;

    [Header("보상버튼관련")]
    public UILabel lbGainText1;

    [Header("조건관련")]
    public UILabel lbConditionText1;
    public UILabel lbConditionText2;
    public UILabel lbConditionText3;

    public static UiStoryBossPresent ins
    {
        get; private set;
    }

    private void Awake()
    {
        ins = this;

        fsm = gameObject.AddComponent<PFSM>();

        body.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        fsm.ForceOut();

        if (ins == this)
        {
            ins = null;
        }
    }

    public void In_Start()
    {
        // Starts only from NULL; nothing here sets the state back to NULL, so later calls do
        // nothing, even after DISS_MISS.
        if (fsm.currentState == EState.NULL)
        {
            fsm.ChangeState(EState.START);

            if (StoryBossPresent.ins.HasReward())
            {
                In_WaitGainReward();
            }
            else if (StoryBossPresent.ins.HasGoal())
            {
                In_ShowGoal();
            }
            else
            {
                In_DissMiss();
            }
        }
    }
    private void In_WaitGainReward()
    {
        fsm.ChangeState(EState.WAIT_GAIN_REWARD, null);

        // The object is activated only when arriving from START; coming from SHOW_GOAL it is
        // already visible.
        switch (fsm.preState)
        {
            case EState.START:
                gameObject.SetActive(true);
                break;
        }

        // The reward is checked again because this state is also entered from the goal coroutine;
        // without a reward it falls through to the goal view or closes.
        if (StoryBossPresent.ins.HasReward())
        {
            Update_WaitGainReward();
        }
        else if (StoryBossPresent.ins.HasGoal())
        {
            In_ShowGoal();
        }
        else
        {
            In_DissMiss();
        }        
    }
    private void Update_Face()
    {
        stFace.spriteName = IxvedexSpriteName.GetHeroFaceSmall(StoryBossPresent.ins.info.hero_id);
    }
    private void Update_WaitGainReward()
    {
        Update_Face();

        goBtnGain.SetActive(true);
        goText.SetActive(false);

        int heroId = StoryBossPresent.ins.info.hero_id;
        int number = StoryBossPresent.ins.info.number;
        // The reward text is formatted with the hero's name and the number from info.
        lbGainText1.text = string.Format(DicMsg.ToMsg(20175), IxvedexHero.GetHeroName(heroId), number);
    }
    
    private void In_ShowGoal()
    {
        // Out_ShowGoal is passed with this state; it stops all coroutines on the component, which
        // ends the polling started below.
        fsm.ChangeState(EState.SHOW_GOAL, Out_ShowGoal);

        switch (fsm.preState)
        {
            case EState.START:
                gameObject.SetActive(true);
                break;
        }

        if (StoryBossPresent.ins.HasGoal())
        {
            Update_ShowGoal();
            StartCoroutine(Co_ShowGoal());
        }
        else
        {
            In_DissMiss();
        }
    }
    private void Out_ShowGoal()
    {
        StopAllCoroutines();
    }
    private IEnumerator Co_ShowGoal()
    {
        while (true)
        {
            // Waits in real-time seconds, so the check keeps running when Time.timeScale is zero;
            // the loop ends only by switching to the reward view or by the coroutine being
            // stopped.
            yield return new WaitForSecondsRealtime(3f);
            if (StoryBossPresent.ins.HasReward())
            {
                In_WaitGainReward();
                yield break;
            }
        }
    }
    private void Update_ShowGoal()
    {
        Update_Face();
        
        goBtnGain.SetActive(false);
        goText.SetActive(true);

        // The three condition lines fill the DicMsg templates with info's rebirth value, stage,
        // and hero name with number.
        lbConditionText1.text = string.Format(DicMsg.ToMsg(20363), StoryBossPresent.ins.info.rebirth);
        lbConditionText2.text = string.Format(DicMsg.ToMsg(20364), StoryBossPresent.ins.info.stage);

        int heroId = StoryBossPresent.ins.info.hero_id;
        int number = StoryBossPresent.ins.info.number;
        lbConditionText3.text = string.Format(DicMsg.ToMsg(20365), IxvedexHero.GetHeroName(heroId), number);
    }
    private void In_DissMiss()
    {
        fsm.ChangeState(EState.DISS_MISS, null);

        // Deactivating the object also stops any coroutine still running on it.
        gameObject.SetActive(false);
    }
    public void Btn_GainReward()
    {
        // The press is ignored when HasReward is false.
        if (StoryBossPresent.ins.HasReward())
        {
            Data_Item dataItem = StoryBossPresent.ins.GainReward();
            UiItemsGet.ins.In_BringIn(dataItem);

            // After claiming, the panel shows the next goal if one remains, otherwise it closes.
            if (StoryBossPresent.ins.HasGoal())
            {
                In_ShowGoal();
            }
            else
            {
                In_DissMiss();
            }
        }
    }
}
