/*
 * Adds Flatten to AnimationCurve, which turns the curve into straight segments: the first key's
 * in-tangent and the last key's out-tangent go to zero, and each pair of neighbouring keys gets
 * its chord slope on both facing tangents.
 */
using UnityEngine;

public static class AnimationCurveExtensions
{
    public static void Flatten(this AnimationCurve self)
    {
        if (self.length > 0)
        {
            Keyframe first = self[0];
            first.inTangent = 0f;
            Keyframe last = self[self.length - 1];
            last.outTangent = 0f;

            self.MoveKey(0, first);
            self.MoveKey(self.length - 1, last);
        }

        for (int i = 0; i < self.length - 1; i++)
        {
            Keyframe key = self[i];
            Keyframe nextKey = self[i + 1];
            // Keys (0, 60) and (0.5, 80) give slope 40 on both sides.
            key.outTangent = (nextKey.value - key.value) / (nextKey.time - key.time);
            nextKey.inTangent = (key.value - nextKey.value) / (key.time - nextKey.time);

            self.MoveKey(i, key);
            self.MoveKey(i + 1, nextKey);
        }
    }
}
