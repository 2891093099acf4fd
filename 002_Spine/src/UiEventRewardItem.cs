using UnityEngine;

/// <summary>
/// 보상정보 보여줄 Item
/// </summary>
public class UiEventRewardItem : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }
}
