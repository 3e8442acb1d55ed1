public static class Gameplay_Manager
{
    // Wheel panel shown with a ship message (ShipComputer.TheWheelController.SelectPanel), none keeps the current one.
    public enum FadedPanel
    {
        none = -1,
        panel00 = 0,
        panel01 = 1,
        panel03 = 3
    }
}
