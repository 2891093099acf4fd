using UnityEngine;

/// <summary>
/// PvP "A vs B" banner: the player's name and the matched enemy's name.
/// </summary>
public class UiVsName : MonoBehaviour
{
    public static UiVsName ins { get; private set; }

    public UILabel lbMyName;
    public UILabel lbEnemyName;

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void UpdateDisplay()
    {
        lbMyName.text = DataManager.userName;
        lbEnemyName.text = PvpData.enemyNickName;
    }
}
