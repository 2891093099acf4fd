/*
 * Loads a present popup on demand from Resources and plays its bring-in animation, then its
 * present animation. On close it destroys the popup and unloads unused assets. The PFSM state
 * tracks whether the popup is opening or closed, so repeated open or close calls are ignored.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class UiPresent_StoryRebirth3 : MonoBehaviour
{
    public static UiPresent_StoryRebirth3 ins { get; private set; }

    public UIPanel uiPanel;
    public Transform body;

    PFSM fsm;

    public Animator anim;

    void Awake()
    {
        ins = this;
        // The PFSM is added at runtime, and its state drives In_BringIn_ and In_DissMiss.
        fsm = gameObject.AddComponent<PFSM>();

        body.gameObject.SetActive(true);
        uiPanel = gameObject.GetComponent<UIPanel>();
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public static void In_BringIn()
    {
        if (ins == null)
        {
            // Awake runs during Instantiate, sets ins and hides the object; In_BringIn_ then shows
            // it.
            GameObject ins2 = Instantiate(Resources.Load<GameObject>("ui/UiPresent_StoryRebirth3"), PUiRoot.ins.transform);
            ins = ins2.GetComponent<UiPresent_StoryRebirth3>();
        }

        ins.In_BringIn_();
    }

    public void In_BringIn_()
    {
        // Out_BringIn is handed over with the state change; it stops the opening coroutine.
        fsm.ChangeState(EState.BRING_IN, Out_BringIn);

        // Opening starts only from NULL or DISS_MISS; a second call while already in BRING_IN does
        // nothing.
        switch (fsm.preState)
        {
            case EState.NULL:
            case EState.DISS_MISS:
                gameObject.SetActive(true);
                StartCoroutine(BringInRoutine());
                break;

            case EState.BRING_IN:
                break;
        }
    }

    private void Out_BringIn()
    {
        StopAllCoroutines();
    }

    public void In_DissMiss()
    {
        fsm.ChangeState(EState.DISS_MISS, null);

        // Closing proceeds only if the previous state was BRING_IN.
        switch (fsm.preState)
        {
            case EState.BRING_IN:
                DissMissRoutine();
                break;
        }
    }

    public void BtnClose()
    {
        In_DissMiss();
    }

    IEnumerator BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();

        // One frame passes before the body is shown and the trigger is set. The 0.5 s wait uses
        // real time, so timeScale does not affect it.
        yield return null;
        body.gameObject.SetActive(true);
        anim.SetTrigger("bring_in");

        yield return new WaitForSecondsRealtime(0.5f);
        anim.SetTrigger("present_shot");
    }

    private void DissMissRoutine()
    {
        PUi.ins.PlayAudioUiClose();
        gameObject.SetActive(false);
        // The instance is destroyed and ins is cleared, so the next In_BringIn loads a fresh copy.
        DestroyImmediate(gameObject);
        ins = null;
        Resources.UnloadUnusedAssets();
    }
}
