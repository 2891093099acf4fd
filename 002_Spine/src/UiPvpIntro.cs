/*
 * Plays a 2.5 second versus intro: it draws every AntPvp under the blue and red roots for their
 * side, then hides itself.
 */
using UnityEngine;
using System.Collections;

public class UiPvpIntro : MonoBehaviour
{
    public static UiPvpIntro ins { get; private set; }

    public Transform body;
    public UIPanel uiPanel;

    public Transform blue, red;

    void Awake()
    {
        ins = this;
        body.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void Play()
    {
        gameObject.SetActive(true);
        PUi.ins.PlayAudioUiOpen();
        // The registered BtnClose has an empty body, so a back press during the intro has no
        // effect here.
        PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
        UpdateDisplay();
        StartCoroutine(AutoClose());
    }

    IEnumerator AutoClose()
    {
        // The wait uses real time, so timeScale does not stretch it; the back key is released
        // before the intro hides.
        yield return new WaitForSecondsRealtime(2.5f);
        PUi.ins.BackKeyOff(BtnClose);
        gameObject.SetActive(false);
    }

    private void UpdateDisplay()
    {
        // AntPvp components under blue are drawn as Player, and those under red as Enemy.
        AntPvp[] antsBlue = blue.GetComponentsInChildren<AntPvp>();
        for (int i = 0; i < antsBlue.Length; i++)
        {
            antsBlue[i].UpdateDisplay(EUnitSide.Player);
        }

        AntPvp[] antsRed = red.GetComponentsInChildren<AntPvp>();
        for (int i = 0; i < antsRed.Length; i++)
        {
            antsRed[i].UpdateDisplay(EUnitSide.Enemy);
        }
    }

    void BtnClose()
    {
    }

    public void DissMiss()
    {
        gameObject.SetActive(false);
    }
}
