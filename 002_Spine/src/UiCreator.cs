/*
 * Credits-style panel. When opened, it scrolls its content upward with a 20-second linear tween
 * and disables manual dragging until the tween completes. Opening registers the back key and back
 * blind, both routed to BtnClose, and closing removes them. Closing kills every DOTween tween, not
 * only this scroll, and hides the object.
 */
using DG.Tweening;
using UnityEngine;

public class UiCreator : MonoBehaviour
{
    public static UiCreator ins { get; private set; }

    private UIPanel uiPanel;

    private Transform mBody;

    public GameObject scroll;

    private void Awake()
    {
        ins = this;

        mBody = this.transform.Find("Body");
        mBody.gameObject.SetActive(true);

        uiPanel = this.gameObject.GetComponent<UIPanel>();

        this.gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }


    public void BringIn()
    {
        this.gameObject.SetActive(true);
        BringInRoutine();
    }
    public void DissMiss()
    {
        DissMissRoutine();
    }

    public void BtnClose()
    {
        DissMiss();
    }


    void BringInRoutine()
    {
        PUi.ins.PlayAudioUiOpen();
        PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);

        PUi.ins.BackBlindOn(this.transform, BtnClose);
        UpdateDisplay();
    }

    void DissMissRoutine()
    {
        PUi.ins.BackBlindOff(this.transform);
        PUi.ins.PlayAudioUiClose();
        PUi.ins.BackKeyOff(BtnClose);

        DOTween.KillAll();

        this.gameObject.SetActive(false);
    }

    public void Btn_Stop()
    {
    }

    public void UpdateDisplay()
    {

        


        Vector3 vec = new Vector3(0,-300,0);
        
       scroll.GetComponent<UIGrid>().GetComponent<UIDragScrollView>().enabled = false;
        // Tweens y from -300 to 2650 (3000 - 350) over 20 seconds; SetUpdate(true) makes it ignore
        // the time scale.
        DOTween.To((float y) =>
        {
           vec.y = y;

             scroll.transform.localPosition = vec;

        }, -300, 3000 - 350, 20).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => {
             scroll.GetComponent<UIGrid>().GetComponent<UIDragScrollView>().enabled = true;
        });

    }

  
}
