/*
 * Static helpers for game-to-UI space. WorldToUi projects a game-world point to the screen through
 * the game camera, then back out through the UI camera, flattening z to 0.
 */
using UnityEngine;

public class GameUtil : MonoBehaviour {
    private Camera mGameCam;
    private Camera mUiCam;

    void
	Init()
	{
        mGameCam = PGameCam.ins.cam;
        mUiCam = PUiCam.ins.cam;
    }

    // 게임유닛기준으로 UI 월드값으로 인스턴스.
    public
    static
    Vector3 WorldToUi( Vector3 _gameWorld )
    {
        Vector3 scr = PGameCam.ins.cam.WorldToScreenPoint( _gameWorld );
        Vector3 ret = PUiCam.ins.cam.ScreenToWorldPoint( scr );
        ret.z = 0;
        return ret;
    }

    // 3D포지션값으로 바꾸기.
    public
    static
    Vector3 AdustPosition( Vector3 _pos )
    {
        // Copies y into z, so (2, 3, 0) becomes (2, 3, 3).
        _pos.z = _pos.y;
        return _pos;
    }
}
