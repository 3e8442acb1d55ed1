public static class ControllerButtonOptions
{
    // Controller buttons (Consts.CONTROLLERS.BUTTON) that move through and click the menu buttons.
    public static class ButtonBackOptions
    {
        public const int BACK_A = Consts.CONTROLLERS.BUTTON.A;
        public const int LEFT = Consts.CONTROLLERS.BUTTON.LB;
        public const int RIGHT = Consts.CONTROLLERS.BUTTON.RB;
    }
}
