/*
 * Shows only the objects paired with the hero's rating, or with the rating CalNextRating returns
 * when isNextRating is set.
 */
using System;
using UnityEngine;

/// <summary>
/// UI에 영웅 등급에 따라 다른 정보를 표시해주는 클래스 
/// </summary>
public class Leaf_HeroInfo_ActiveByRating : MonoBehaviour, Leaf_HeroInfo
{
    public Pair_Int_GameObject[] listPair;

    public bool isNextRating;

    public void UpdateDisplay(int _heroId)
    {
        int _rating = IxvedexHero.GetRating(_heroId);
        if (isNextRating)
        {
            _rating = IxvedexHero.CalNextRating(_rating);
        }

        // Every pair whose rating matches is shown and every other pair is hidden. If nothing
        // matches, all targets end up hidden.
        foreach (var pair in listPair)
        {
            if (pair.rating == _rating)
            {
                pair.target.SetActive(true);
            }
            else
            {
                pair.target.SetActive(false);
            }
        }
    }
}
/// <summary>
/// One serialized entry linking a rating to the object shown for it.
/// </summary>
[Serializable]
public class Pair_Int_GameObject
{
    public int rating;
    public GameObject target;
}
