public static class DataStorePlayerWorldState
{
    public enum TELEPORTER_STATUS
    {
        ACTIVATED = 2,  //Transported to or from, so it can be teleported to
    }
}
