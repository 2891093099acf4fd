/*
 * Loops a UISprite through spriteNames, changing the name each time a countdown of intervalTime
 * seconds runs out. The countdown uses unscaled time when useUnscaleTime is set and scaled time
 * otherwise.
 */
using UnityEngine;


public class PNGUI_Sprite_Animation : MonoBehaviour
{
    public bool playAutomatically = true;
    public bool useUnscaleTime;
    public float intervalTime = 0.05f;

    public UISprite uiSprite;
    public string[] spriteNames;

    /// <summary>
    /// Starts at 0, so the first Update switches sprites at once. Because the index is incremented
    /// before use, the first name shown is spriteNames[1] when there are two or more.
    /// </summary>
    float mNextTime = 0f;
    int mStartIndex;
    void Start()
    {
        if (uiSprite == null)
        {
            uiSprite = GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// Wraps to 0 after the last name, and spriteNames needs at least one entry. The timer is reset
    /// rather than carried over, so any overshoot past zero is dropped; at 60 fps with 0.05 s, each
    /// sprite lasts about 3 frames.
    /// </summary>
    void NextSprite()
    {
        mStartIndex++;
        if (mStartIndex >= spriteNames.Length)
        {
            mStartIndex = 0;
        }

        mNextTime = intervalTime;
        uiSprite.spriteName = spriteNames[mStartIndex];
    }

    // Update is called once per frame
    void Update()
    {
        if (useUnscaleTime)
        {
            if (mNextTime <= 0)
            {

                NextSprite();
            }
            mNextTime -= Time.unscaledDeltaTime;
        }
        else
        {
            if (mNextTime <= 0)
            {
                NextSprite();
            }
            mNextTime -= Time.deltaTime;
        }
    }
}
