/*
 * Spawns random background pieces to the left and right of this transform as the camera nears
 * either edge of what already exists. leftRich and rightRich track those edges in local x, and
 * each frame adds at most one piece per side.
 */
using UnityEngine;

public class ObjectGneratorByScroll : MonoBehaviour {
    public BackgroundObejctSize startWithObject;

    public GameObject[] backgroundObjects;

    public float leftRich;
    public float rightRich;

    public Transform cameraRoot;

    int mLastLeftIndex = -1;
    int mLastRightIndex = -1;


    //================================================.
    // override.
    //================================================.

    void Start() {
        cameraRoot = PGameCam.ins.tn;

        if ( startWithObject == null ) {
            // Without a starting piece, this runs one placement pass right away.
            LateUpdate();
        }
        else {
            leftRich = - startWithObject.size;
            rightRich = startWithObject.size;
        }
    }

    void LateUpdate() {
        var camX = cameraRoot.position.x;

        // Left.
        if ( camX - 20f < leftRich + transform.position.x) {
            // Picks a piece that differs from the previous left one when more than one exists.
            mLastLeftIndex = GetIndex_NotSame( mLastLeftIndex, backgroundObjects.Length );

            var zzz = backgroundObjects[ mLastLeftIndex ];
            var z = GameObject.Instantiate( zzz, transform );
            z.SetActive( true );
            var size = z.GetComponent<BackgroundObejctSize>().size;
            // The edge moves by size before and after placing, so size acts as a half-width:
            // leftRich -5 and size 3 place the piece at -8 and leave the edge at -11.
            leftRich -= size;
            var pos = new Vector3( leftRich, 0, 0 );
            z.transform.localPosition = pos;
            leftRich -= size;
        }
        // Right
        if ( camX + 20f > rightRich + transform.position.x) {
            mLastRightIndex = GetIndex_NotSame( mLastRightIndex, backgroundObjects.Length );

            var zzz = backgroundObjects[ mLastRightIndex ];
            var z = GameObject.Instantiate(zzz, transform);
            z.SetActive(true);
            var size = z.GetComponent<BackgroundObejctSize>().size;
            rightRich += size;
            var pos = new Vector3(rightRich, 0, 0);
            z.transform.localPosition = pos;
            rightRich += size;
        }
    }

    int GetIndex_NotSame(int _lastIndex, int _length) {
        if ( _length == 1 || _length == 0 ) {
            return 0;
        }

        // Retries random indices until one differs from the last.
        while( true ) {
            var index = Random.Range( 0, _length );
            if ( index != _lastIndex ) {
                return index;
            }
        }
    }
}
