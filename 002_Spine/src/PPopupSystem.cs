using UnityEngine;

public class PPopupSystem
{
    /// <summary>
    /// An open popup shows its back blind (PUi.BackBlindOn); closing fades the blind's alpha to 0.
    /// </summary>
    public static bool anyPopupActive
    {
        get
        {
            foreach (PUiBackBlind _blind in Object.FindObjectsOfType<PUiBackBlind>())
            {
                if (_blind.mSprite != null && _blind.mSprite.activeInHierarchy
                    && _blind.mAnimAlpha != null && _blind.mAnimAlpha.alpha > 0f)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
