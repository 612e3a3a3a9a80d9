/*
 * Scales the transform so a Text with a non-dynamic font appears at its fontSize: each frame it
 * checks the size and, on a change, sets a uniform scale of fontSize divided by the font's
 * lineHeight.
 */
using UnityEngine;
using UnityEngine.UI;

public class BitmapFontScaling : MonoBehaviour
{
    [SerializeField]
    private int textSize;

    private float bitmapFontOriginScale;

    private Text targetText;

    public void Update()
    {
        if (targetText == null)
        {
            targetText = GetComponent<Text>();
        }
        if (targetText == null || targetText.font == null || targetText.font.dynamic)
        {
            return;
        }


        // Recomputes only when fontSize differs from the stored textSize; GetFontSize then stores
        // it, so later frames skip this.
        if (targetText.fontSize != textSize)
        {
            GetFontSize();
            UpdateScale();
        }
    }

    private void GetFontSize()
    {
        textSize = targetText.fontSize;
        bitmapFontOriginScale = targetText.font.lineHeight;

    }

    private void UpdateScale()
    {
        float scale = 0;

        if (textSize <= 0 || bitmapFontOriginScale <= 0)
        {
            scale = 1;
        }
        else
        {
            // Example: fontSize 32 and lineHeight 64 give scale 0.5; a zero or negative value
            // falls back to 1.
            scale = textSize * 1.0f / bitmapFontOriginScale;

        }
        transform.localScale = new Vector3(scale, scale, scale);

    }
}
