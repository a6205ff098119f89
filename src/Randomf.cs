/*
 * Static pseudo-random float source with four 32-bit state words, seeded from the tick count; each
 * read shifts and xors them and scales the masked non-negative result.
 */
using System;

public static class Randomf
{
    private const float REAL_UNIT_INT = 4.656613e-10f;
    private static UInt32 x;
    private static UInt32 y;
    private static UInt32 z;
    private static UInt32 w;

    static Randomf()
    {
        Seed = System.Environment.TickCount;
    }

    public static float Value
    {
        get
        {
            UInt32 t = x ^ (x << 11);
            x = y; y = z; z = w;
            return REAL_UNIT_INT * (Int32)(0x7FFFFFFF & (w = w ^ (w >> 19) ^ (t ^ (t >> 8))));
        }
    }

    public static int Seed
    {
        set
        {
            // The same seed gives the same sequence, because y, z and w are reset to fixed values.
            x = (UInt32)(value * 1431655781);
            x += (UInt32)(value * 1183186591);
            x += (UInt32)(value * 622729787);
            x += (UInt32)(value * 338294347);
            y = 842502087; z = 3579807591; w = 273326509;
        }
    }
}
