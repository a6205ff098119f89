using UnityEngine;

/// <summary>
/// Flags for a tile
/// </summary>
[System.Flags]
public enum tk2dTileFlags : int
{
    None = 0,
    /// <summary>
    /// The flags use bits 24–26 and leave bits 0–23 clear, so they can share one int with other
    /// tile data.
    /// </summary>
    FlipX = 1 << 24,
    FlipY = 1 << 25,
    Rot90 = 1 << 26 // left handed 90 degree rotation
}
