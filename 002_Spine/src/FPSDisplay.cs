/*
 * Shows a frames-per-second reading in a label, refreshed by an endless coroutine started in Start
 * that counts frames against real elapsed time over each sampling window of frequency seconds.
 */
using System.Collections;
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    public UILabel lbFps;
    public float frequency = 0.5F;
    public int FramesPerSec { get; protected set; }

    void Start()
    {
        StartCoroutine(FPS());    
    }

    private IEnumerator FPS()
    {
        for (; ; )
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // Display it
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
            lbFps.text = FramesPerSec.ToString() + " fps";
        }
    }
}
