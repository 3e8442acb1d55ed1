// Puzzle area groups (Blocks.GetPuzzleAreaGroupID); in group 24 of the Terrator level the camera glitches
public enum PUZZLE_AREA_GROUP
{
    TERRATOR_USE_24_CART = 24,
}
