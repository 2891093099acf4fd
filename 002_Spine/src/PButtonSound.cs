/*
 * Plays a click sound through PUi.ins when OnClick runs: clipClick if one is assigned, otherwise
 * PUi's default. Nothing plays while PUi.ins is null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PButtonSound : MonoBehaviour
{
    public AudioClip clipClick;
    public void OnClick()
    {
        try
        {
            if (PUi.ins != null)
            {
                if (clipClick != null)
                {
                    PUi.ins.PlayAudioClick(clipClick);
                }
                else
                {
                    PUi.ins.PlayAudioClick();
                }
            }
        }
        catch (System.Exception e)
        {
            // Logs the message, then rethrows, so the exception still propagates to the caller.
            Debug.Log("Catch Error => " + e.Message);
            throw;
        }
    }
}
