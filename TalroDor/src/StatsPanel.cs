/*
 * Shows frames per second on a UI Text, averaged over windows of just over half a second and
 * rewritten every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsPanel : MonoBehaviour
{
    public Text FPSText;
    float frameCount;
    float timer;
    float fps;
    private void Awake()
    {
        frameCount = 0;
        timer = 0;
        fps = 0;
    }

    private void Update()
    {
        FPSCalculate();
        ShowFPS();
    }

    private void FPSCalculate()
    {
        frameCount++;
        timer += Time.deltaTime;
        if (timer > 0.5f)
        {
            // E.g. 31 frames over 0.51 s gives about 60.8, shown as 61; the text reads 0 until the
            // first window closes.
            fps = frameCount / timer;
            frameCount = 0;
            timer = 0;
        }
    }

    private void ShowFPS()
    {
        FPSText.text = fps.ToString("0");
    }
}
