/*
 * Keeps a reference aspect ratio fully visible on narrower screens by enlarging the orthographic
 * size, and only on Awake. Screens as wide or wider use basedOrthographicSize. For example, a
 * 1280x720 base (1.78) on a 4:3 screen (1.33) gives 5 × 1.78 / 1.33 ≈ 6.67.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PCameraScissor : MonoBehaviour
{
    public Camera cam;

    public float basedRate = 0;
    public float basedWidth = 1280;
    public float basedHeight = 720;
    public float basedOrthographicSize = 5.0f;
    
    private void Awake()
    {
        cam = GetComponent<Camera>();
        AdjustSize();
    }

    void CalculateBasedRate()
    {
        basedRate = basedWidth / basedHeight;
    }
    
    void AdjustSize()
    {
        CalculateBasedRate();

        float newWidth = Screen.width;
        float newHeight = Screen.height;
        float newRate = newWidth / newHeight;

        if (newRate >= basedRate)
            cam.orthographicSize = basedOrthographicSize;
        else
            cam.orthographicSize = basedOrthographicSize * basedRate / newRate;
    }
}
