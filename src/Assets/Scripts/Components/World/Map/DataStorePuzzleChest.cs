public static class DataStorePuzzleChest
{
    public enum CHEST_STATE
    {
        CLOSED = 1,     //Showing with its items in, not opened yet
    }

    public enum CHEST_TYPE
    {
        TYPE = Consts.FIXTURE_SPRITES.PUZZLE_CHEST,     //The fixture type of a puzzle chest
    }
}
