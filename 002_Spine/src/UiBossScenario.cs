/*
 * Shows a timed boss scenario popup with the boss name, a scenario text personalised with the user
 * name, and a face. BringIn opens it, plays the "play" trigger and starts a 6-second auto close.
 * DissMiss plays "stop", waits for that clip, then hides the object and destroys the face. The
 * state field stops repeated opens and closes, and OnDisable resets it to DissMissEnd so the popup
 * can open again.
 */
using System.Collections;
using UnityEngine;

public class UiBossScenario : MonoBehaviour {

    public UIPanel uiPanel;    
    public Transform body;    
    UiState state;
    public Animator anim;
    public UILabel lbScenaerio;
    public UILabel lbName;
    public Transform tnFace;
    GameObject mFace;

    #region Brain

    public static UiBossScenario ins { get; private set; }
    void Awake() {
        ins = this;
        // Turns the body on but hides the whole popup, so it starts closed and only BringIn shows
        // it.
        body.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
    void OnDisable() {
        // Deactivating the object also stops its coroutines. This is the only place state becomes
        // DissMissEnd, including at the end of DissMiss_Out.
        state = UiState.DissMissEnd;
    }
    void OnDestroy() {
        if (ins == this) {
            ins = null;
        }
    }
    #endregion

    #region Ui State
    public void BringIn(int _bossStageIndex) {
        // The object is activated before any check because coroutines cannot start on an inactive
        // GameObject.
        gameObject.SetActive(true);
        if (state == UiState.BringInStart || state == UiState.BringInEnd) {
            return;
        }
        state = UiState.BringInStart;
        UpdateDisplay(_bossStageIndex);
        anim.SetTrigger("play");
        StartCoroutine(AutoCloseRoutine());
    }

    void UpdateDisplay(int _bossStageIndex) {
        InfoBoss _dlt = DicBoss.dicData[_bossStageIndex];
        
        // The scenario field holds a message id as text. int.Parse throws if it is not numeric.
        string scenario =  DicMsg.ToMsg(int.Parse(_dlt.secenario));
        // 보스 시나리오의 {n}은 유저 이름으로 치환
        lbScenaerio.text = scenario.Replace("{n}", DataManager.userName);
        lbName.text = DicMsg.ToMsg(_dlt.bossId);
        mFace = IxvedexHero.GetSingleBattleUiFace(_dlt.bossId, tnFace);
    }

    IEnumerator AutoCloseRoutine() {
        // Real time, so the close happens 6 seconds later regardless of game speed.
        yield return new WaitForSecondsRealtime(6f);
        DissMiss();
    }
    #endregion

    #region WidgetRoutine

    public void BtnClose() {
        DissMiss();
    }
    #endregion

    #region Routine

    
    public void DissMiss() {
        // After a manual close, the still-running auto-close call returns here without doing
        // anything.
        if (state == UiState.DissMissEnd || state == UiState.DissMissStart) {
            return;
        }
        state = UiState.DissMissStart;
        StartCoroutine(DissMiss_Out());
    }
    IEnumerator DissMiss_Out() {
        anim.SetTrigger("stop");
        // Waits the "stop" clip's length so the animation finishes before the object is hidden.
        float _time = PUtil.GetAnimationLength(anim, "stop");
        yield return new WaitForSecondsRealtime(_time);
        gameObject.SetActive(false);
        if(mFace != null) {
            Destroy(mFace);
            mFace = null;
        }
    }
    #endregion
}
