/*
 * Measures the visible half-width in world units from the screen aspect ratio and the orthographic
 * camera size. It places two hidden edge markers at that distance and aligns the hero line to the
 * character line's height.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    public static ScreenManager ins { get; private set; }

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    //화면크기
    public float screenSizeX { get; private set; }
    
    public Transform screenLeft;
    public Transform screenRight;
    
    /// <summary>
    /// orthographicSize is half the view height, so aspect times it gives half the width; for
    /// 1920x1080 and size 5 that is about 8.89. PGameCam and CharacterLine instances must already
    /// exist.
    /// </summary>
    public void Init()
    {
        float ratio = (float)Screen.width / Screen.height;
        screenSizeX = ratio * PGameCam.ins.cam.orthographicSize;

        Init_LeftRightBox();

        AdjustPosition(CharacterLine.ins.worldPosition);
    }

    void Init_LeftRightBox()
    {
        float ratio = (float)Screen.width / Screen.height;
        screenLeft.position = new Vector3(ratio * PGameCam.ins.cam.orthographicSize * -1, 0, 0);
        screenRight.position = new Vector3(ratio * PGameCam.ins.cam.orthographicSize, 0, 0);

        //[E] BOX Floor 렌더 해제
        screenLeft.GetComponent<MeshRenderer>().enabled = false;
        screenRight.GetComponent<MeshRenderer>().enabled = false;
    }

    /// <summary>
    /// Places a position 3 units past the right edge, just off screen.
    /// </summary>
    public Vector3 AdjustX_ScreenOut_Right(Vector3 _pos)
    {
        _pos.x = screenRight.position.x + 3f;
        return _pos;
    }

    //영웅 라인을 움직인다
    public Transform targetHeroLine;
    public Transform tutorialPosition_1;

    /// <summary>
    /// Only y changes; the child AutoAdjustPositionZ components then readjust themselves from the
    /// moved position.
    /// </summary>
    void AdjustPosition(Vector3 _pos)
    {
        //[E] Hero Line
        var pos = targetHeroLine.position;
        pos.y = _pos.y;
        targetHeroLine.position = pos;

        AutoAdjustPositionZ[] autoAdjustPositions = targetHeroLine.GetComponentsInChildren<AutoAdjustPositionZ>();
        foreach (var item in autoAdjustPositions)
            item.AdjustPosition();
    }
}
