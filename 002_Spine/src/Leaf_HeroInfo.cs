using UnityEngine;

/// <summary>
/// 영웅 정보를 UI에 보여주기 위한 인터페이스 
/// </summary>
public interface Leaf_HeroInfo
{
    /// <summary>
    /// Each implementation refreshes its own widgets from the hero id alone.
    /// </summary>
    void UpdateDisplay(int _heroId);
}
