/*
 * Keeps a sleep-mode overlay as a singleton. BringIn shows it, and DissMiss or the close button
 * hides it again while clearing GameSetting.isSleepMode.
 */
using UnityEngine;
using DG.Tweening;

public class UiSleepMode : MonoBehaviour
{
    public static UiSleepMode ins { get; private set; }

    public Transform body;

    private void Awake()
    {
        ins = this;

        // The body is forced visible and the root hidden, so showing the overlay later only
        // toggles the root.
        body.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    // 프로세스
    public void BringIn()
    {
        gameObject.SetActive(true);
    }
    public void DissMiss()
    {
        GameSetting.isSleepMode = false;

        gameObject.SetActive(false);
    }
    
    // 버튼 처리
    public void OnClose()
    {
        DissMiss();
    }
}
