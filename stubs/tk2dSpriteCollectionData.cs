// Stand-in for the 2D sprite toolkit's sprite collection data, only so that
// tk2dRuntime.ISpriteCollectionForceBuild compiles; no job uses it.
public class tk2dSpriteCollectionData
{
}
