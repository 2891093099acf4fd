/*
 * Shows the player's leader portrait, level and emblem as a single scene instance. BringIn does
 * nothing when there is no leader or the panel is already shown. Otherwise it activates, fills the
 * display, resets the in/out animation and starts it one frame later. DissMiss starts the out
 * animation and deactivates the object in the same call.
 */
using System.Collections;
using UnityEngine;

public class UiLeaderFace : MonoBehaviour
{
    public static UiLeaderFace ins { get; private set; }

    public Leaf_Emblem mEmblem;
    public Transform mBody;
    public PInOutAnimation mInOutAnimation;
    public UISprite mStFace;
    public UILabel mLbLevel;

    void Awake()
    {
        ins = this;
        mBody.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void BringIn()
    {
        if (IxvedexLeader.HasLeader() == false)
        {
            return;
        }

        // The active check keeps a repeated BringIn from restarting the routine.
        if (gameObject.activeSelf)
        {
            return;
        }
        gameObject.SetActive(true);
        StartCoroutine(BringInRoutine());
    }
    public void DissMiss()
    {
        DissMissRoutine();
    }

    public void BtnCancel()
    {

    }

    IEnumerator BringInRoutine()
    {
        UpdateDisplay();
        mInOutAnimation.ResetForBringIn();
        // Waits one frame between the reset and BringIn on the in/out animation.
        yield return null;
        mInOutAnimation.BringIn();
    }
    private void DissMissRoutine()
    {
        mInOutAnimation.DissMiss();
        gameObject.SetActive(false);
    }

    public void UpdateDisplay()
    {
        var info = DicLeader.dicData[DataManager.ins.leader];
      
        mStFace.spriteName = IxvedexLeader.GetLeaderAtlasName();
        mStFace.MakePixelPerfect();
        mLbLevel.text = DataManager.ins.leaderLevel.ToString();
        mEmblem.ChangeEmblemByLeader(info.id);
    }
    // UI Event

    public void BtnOpenLeaderBonusGuide()
    {
        // In_BringIn toggles, so pressing again while the guide is open closes it.
        UiLeaderBuffGuide.ins.In_BringIn();
    }
}
