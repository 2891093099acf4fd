using UnityEngine;

/// <summary>
/// UI에 영웅의 최고 등급여부에 따라 다른 정보를 표시해주는 클래스 
/// </summary>
public class Leaf_HeroInfo_ActiveByMaxRating : MonoBehaviour, Leaf_HeroInfo
{
    public GameObject whenMax;
    public GameObject whenNotMax;
    /// <summary>
    /// Exactly one of the two objects is active, depending on whether the hero is at max rating.
    /// </summary>
    public void UpdateDisplay(int _heroId)
    {
        if (IxvedexHero.IsMaxRating(_heroId))
        {
            whenMax.SetActive(true);
            whenNotMax.SetActive(false);
        }
        else
        {
            whenNotMax.SetActive(true);
            whenMax.SetActive(false);
        }
    }
}
