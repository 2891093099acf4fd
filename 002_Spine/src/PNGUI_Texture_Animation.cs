/*
 * Plays textureForAnimation once on a UITexture each time the object is enabled, one texture per
 * intervalTime real seconds. After the last texture has shown for its interval, the object is
 * deactivated.
 */
using UnityEngine;
using System.Collections;

public class PNGUI_Texture_Animation : MonoBehaviour
{
    public float intervalTime;
    public Texture2D[] textureForAnimation;

    public UITexture uiTexture;

    void Awake()
    {
        if (uiTexture == null)
        {
            uiTexture = GetComponent<UITexture>();
        }
    }

    void OnEnable()
    {
        Play();
    }

    public void Play()
    {
        if (uiTexture != null)
        {
            StartCoroutine(Routine_PlayTextureAnimation());
        }
    }



    private IEnumerator Routine_PlayTextureAnimation()
    {
        int _index = 0;
        while (true)
        {
            uiTexture.mainTexture = textureForAnimation[_index];

            // A realtime wait, so the animation keeps running when timeScale is 0.
            yield return new WaitForSecondsRealtime(intervalTime);

            _index++;
            if (_index >= textureForAnimation.Length)
            {
                // Deactivating also stops coroutines on this object, and the next OnEnable
                // restarts from texture 0.
                gameObject.SetActive(false);
                yield break;
            }
        }
    }
}
