/*
 * Scales positions and sizes laid out for a 480 by 800 portrait screen to the actual screen,
 * multiplying x and widths by one ratio and y and heights by the other; the ratios are read from
 * Screen once, when the class is first initialized.
 */
using UnityEngine;

namespace SetGUIResolutionAutomatically
{
    public class PseudoRect_Potrait
    {
        /// <summary>
        /// The private constructor blocks instances, so every member is used through the class.
        /// </summary>
        private PseudoRect_Potrait() {}

        /// <summary>
        /// On a 1080 by 1920 screen xRatio is 2.25 and yRatio is 2.4, so SetRect(10, 20, 100, 50)
        /// gives (22.5, 48, 225, 120).
        /// </summary>
        private static float xRatio = Screen.width / 480f;
        private static float yRatio = Screen.height / 800f;

        public static Rect SetRect(float x, float y, float width, float height)
        {
            float rectX = x * xRatio;
            float rectY = y * yRatio;
            float rectWidth = width * xRatio;
            float rectHeight = height * yRatio;

            return new Rect(rectX, rectY, rectWidth, rectHeight);
        }

        public static Rect SetRect(Rect rect)
        {
            float rectX = rect.x * xRatio;
            float rectY = rect.y * yRatio;
            float rectWidth = rect.width * xRatio;
            float rectHeight = rect.height * yRatio;

            return new Rect(rectX, rectY, rectWidth, rectHeight);
        }

        public static Vector2 SetPoint(Vector2 point)
        {
            float pointX = point.x * xRatio;
            float pointY = point.y * yRatio;

            return new Vector2(pointX, pointY);
        }

        public static float SetPointAtXAxis(float point)
        {
            float x = point * xRatio;
            return x;
        }

        public static float SetPointAtYAxis(float point)
        {
            float y = point * yRatio;
            return y;
        }
    }
}
