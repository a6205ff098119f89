/*
 * Holds hue in degrees, saturation and value, as filled in by Colors.ColorToHSV.
 */
namespace PriraRo
{
    public class HSV
    {
        public float H { get; set; }
        public float S { get; set; }
        public float V { get; set; }
    }
}
