/*
 * Shows the enemy leader's portrait, level and emblem in PvP as a single scene instance. BringIn
 * does nothing when PvpData has no leader or the panel is already shown. Otherwise it activates,
 * fills the display from PvpData, resets the in/out animation and starts it one frame later.
 * DissMiss starts the out animation and deactivates the object at once.
 */
using System.Collections;
using UnityEngine;

public class UiLeaderFaceEnemy : MonoBehaviour
{
    public static UiLeaderFaceEnemy ins { get; private set; }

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
        if (PvpData.HasLeader() == false)
        {
            return;
        }

        // Prevents a second BringIn from starting another routine while the panel is shown.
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
        var info = DicLeader.dicData[PvpData.enemyLeader];
        // The atlas name is looked up from the enemy leader's position in DicLeader, passed
        // explicitly.
        int itemPstn = info.position;
        mStFace.spriteName = IxvedexLeader.GetLeaderAtlasName(itemPstn);
        mStFace.MakePixelPerfect();
        mLbLevel.text = PvpData.enemyLeaderLevel.ToString();
        mEmblem.ChangeEmblemByLeader(info.id);
    }
    // UI Event

    public void BtnOpenLeaderBonusGuide()
    {
        // Opens the enemy guide, or closes it when it is already open, since In_BringIn toggles.
        UiLeaderBuffGuideEnemy.ins.In_BringIn();
    }
}
