/*
 * Whitens the first _grade stars and grays the rest; grade 2 whitens indices 0 and 1.
 */
using UnityEngine;

public class UiItemGrade : MonoBehaviour
{
    public UISprite[] mStStar;



    public void SetGrade(int _grade)
    {
        for (int i = 0; i < mStStar.Length; i++)
        {
            if (_grade >= i + 1)
            {
                mStStar[i].color = Color.white;
            }
            else
            {
                mStStar[i].color = Color.gray;
            }
        }
    }
}
