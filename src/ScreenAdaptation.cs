/*
 * Sets the CanvasScaler match once at Start. Screens narrower than 1370:768 match width (0) and
 * all others match height (1). For example, 1024x768 gives 1.33 against 1.78, so ratio is about
 * 1.34 and the match is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenAdaptation : MonoBehaviour
{
    void Start()
    {
        float adaptiveWidth = 1370.0f;//设置的宽
        float adaptiveHeight = 768.0f;//设置的高

        float referScale = 0;
        float currentScale = 0;
        float ratio = 0;

        float currentWidth = Screen.width;
        float currentHeight = 0;

        currentHeight = Screen.height;

        referScale = adaptiveWidth / adaptiveHeight;
        currentScale = currentWidth / currentHeight;

        if (currentScale < referScale)
        {
            ratio = referScale / currentScale;
        }

        var scaler = GetComponent<CanvasScaler>();
        // ratio stays 0 only when the screen is at least as wide as the reference aspect.
        if (ratio == 0)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }
    }
}
