/*
 * Lays out two UI elements side by side so the pair, with an offset-wide gap between them, is
 * centred on x = 0 of their parent. Only the x of each localPosition changes. The first element is
 * placed by its centre and the second by its left edge.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UICenterHelper
    {
        public static void CenterImageWithText(Image img, Text text, float offset)
        {
            float textPreferWidth = text.preferredWidth;
            float imgPreferWidth = img.preferredWidth;
            float totalWidth = textPreferWidth + imgPreferWidth + offset;
            // Example: an image 40 wide, text 100 wide and an offset of 10 give a total of 150 and
            // a start of -75. The image centre goes to -55 and the text x to -25.
            float firstPos = -totalWidth * 0.5f;
            var lastV = img.transform.localPosition;
            lastV.x = firstPos + imgPreferWidth * 0.5f;
            img.transform.localPosition = lastV;
            lastV = text.transform.localPosition;
            // This x is where the text starts after the gap, so the layout is centred only if the
            // text's pivot is on its left.
            lastV.x = firstPos + imgPreferWidth + offset;
            text.transform.localPosition = lastV;
        }

        public static void CenterTextWithText(Text textOne, Text textTwo, float offset)
        {
            float textOnePreferWidth = textOne.preferredWidth;
            float textTwoPreferWidth = textTwo.preferredWidth;
            float totalWidth = textOnePreferWidth + textTwoPreferWidth + offset;
            float firstPos = -totalWidth * 0.5f;
            var lastV = textOne.transform.localPosition;
            lastV.x = firstPos + textOnePreferWidth * 0.5f;
            textOne.transform.localPosition = lastV;
            lastV = textTwo.transform.localPosition;
            // Same layout as above, with textOne in place of the image; textTwo is again placed by
            // its left edge.
            lastV.x = firstPos + textOnePreferWidth + offset;
            textTwo.transform.localPosition = lastV;
        }
    }
}
