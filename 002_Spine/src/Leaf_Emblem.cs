/*
 * Sets an emblem sprite name from a leader id, a hero id or a position, resolving each through
 * IxvedexEmblem lookups.
 */
using UnityEngine;

public class Leaf_Emblem : MonoBehaviour
{
    public UISprite mStEmblem;

    public void ChangeEmblemByLeader(int _leaderID)
    {
        // A leader's position comes from DicLeader's data before the sprite is resolved.
        int position = DicLeader.dicData[_leaderID].position;

        mStEmblem.spriteName = IxvedexEmblem.GetEmblemSpriteNameByPosition(position);
    }

    public void ChangeEmblemByHero(int _heroID)
    {
        int position = IxvedexHero.GetPosition(_heroID);
        
        mStEmblem.spriteName = IxvedexEmblem.GetEmblemSpriteNameByHeroId(_heroID);
    }

    public void ChangeEmblem(int _position)
    {
        mStEmblem.spriteName = IxvedexEmblem.GetEmblemSpriteNameByPosition(_position);
    }
}
