using UnityEngine;

namespace PriraRo
{
	public class Colors
    {
        /// <summary>
        /// Converts hue in degrees (wrapped into 0 up to 360) with saturation, value and alpha in
        /// 0..1 to a Color. Example: h=90, s=v=1 gives sector 1, x=0.5, so r=0.5, g=1, b=0.
        /// </summary>
        public static Color ColorFromHSV(float h, float s, float v, float a = 1)
        {
            // With no saturation every channel equals v, so the hue plays no part.
            if (s == 0f)
                return new Color(v, v, v, a);

            // The hue falls into one of six 60-degree sectors. index picks the sector and x is the
            // position inside it, 0..1. Hues of 360 and past, such as a burst's shades, wrap round.
            float hexsix = Mathf.Repeat(h, 360f) / 60f;
            int index = (int)hexsix;
            float x = hexsix - index;

            // v5 is the lowest channel. v6 falls from v to v5 across a sector, and v1 rises from
            // v5 to v.
            float v5 = v * (1f - s);
            float v6 = v * (1f - s * x);
            float v1 = v * (1f - s * (1f - x));

            Color color = new Color(0,0,0,a);

            switch(index){
                case 0:
                    color.r = v;
                    color.g = v1;
                    color.b = v5;
                break;
                case 1:
                    color.r = v6;
                    color.g = v;
                    color.b = v5;
                break;
                case 2:
                    color.r = v5;
                    color.g = v;
                    color.b = v1;
                break;
                case 3:
                    color.r = v5;
                    color.g = v6;
                    color.b = v;
                break;
                case 4:
                    color.r = v1;
                    color.g = v5;
                    color.b = v;
                break;				
                default:
                    color.r = v;
                    color.g = v5;
                    color.b = v6;
                break;
            }

            return color;
        }

        /// <summary>
        /// Returns H in degrees 0..360 with S and V in 0..1. Alpha is dropped.
        /// </summary>
        public static HSV ColorToHSV(Color color)
        {
            var chroma = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
            var lowerChroma = Mathf.Min(color.r, Mathf.Min(color.g, color.b));

            HSV hsv = new HSV();
            // H and S start as the maximum only as placeholders; both are overwritten below.
            hsv.H = chroma;
            hsv.S = chroma;
            hsv.V = chroma;

            var chromaDiff = chroma - lowerChroma;
            // Black has no saturation, and this check keeps the division off zero.
            hsv.S = chroma == 0 ? 0 : chromaDiff / chroma;

            // Greys get hue 0, which also avoids dividing by a zero chromaDiff.
            if (chroma == lowerChroma)
            {
                hsv.H = 0f;
            }
            else
            {
                if (chroma == color.r)
                {
                    // Adding 6 wraps a negative result into 5..6. Example: (1, 0, 0.5) gives
                    // -0.5+6=5.5, which becomes 330 degrees.
                    hsv.H = (color.g - color.b) / chromaDiff + (color.g < color.b ? 6 : 0);
                }
                else if (chroma == color.g)
                {
                    hsv.H = (color.b - color.r) / chromaDiff + 2f;
                }
                else if (chroma == color.b)
                {
                    hsv.H = (color.r - color.g) / chromaDiff + 4;
                }

                // Sector units 0..6 are scaled to 0..1 here and to degrees below.
                hsv.H /= 6f;
            }

            hsv.H *= 360f;
            return hsv;
        }
    }
}
