public static partial class Consts
{
    // Index into ShipCustomize.GridBoxes
    public enum CUST_GRID_BOX_TYPE
    {
        /// <summary>
        /// Members count up from 0 in the order written, so RADAR is 0, ARMOUR 1, ENERGY_STORAGE 2
        /// and ENGINE 3. Moving or inserting a member changes which ShipCustomize.GridBoxes slot
        /// every later name reads.
        /// </summary>
        RADAR,
        ARMOUR,
        ENERGY_STORAGE,
        ENGINE
    }

    // ShipCustomize.CurrentTabGroup, in tab order
    public enum CUST_TAB_GROUP
    {
        /// <summary>
        /// The order here differs from CUST_GRID_BOX_TYPE: CHOOSE_ENGINE is 1 while ENGINE is 3,
        /// and CHOOSE_ARMOUR is 2 while ARMOUR is 1. A value of one enum can't be cast into the
        /// other.
        /// </summary>
        CHOOSE_RADAR,
        CHOOSE_ENGINE,
        CHOOSE_ARMOUR,
        CHOOSE_WEAPON,
        CHOOSE_ENERGY
    }

    // Controller buttons of the customize screen (GUIController.InputNavUI_GetControllerDown)
    public static class CUSTOMIZE_UI_BUTTONS
    {
        /// <summary>
        /// Each button takes its value from CONTROLLERS.BUTTON, so changing a number there moves
        /// the matching action on the customize screen too.
        /// </summary>
        public const int UI_TAB = CONTROLLERS.BUTTON.RT;
        public const int UI_SHOULDER_SELECT = CONTROLLERS.BUTTON.LT;
        public const int UI_CONFIRM = CONTROLLERS.BUTTON.A;
        public const int UI_HUD_WEAPON_1 = CONTROLLERS.BUTTON.X;
        public const int UI_HUD_WEAPON_2 = CONTROLLERS.BUTTON.Y;
    }

    // Index into ACHIEVEMENTS.ACHIEVE_API_NAME
    public enum ACHIEVEMENTS_LIST
    {
        /// <summary>
        /// These explicit values pick slots 13 and 21 of ACHIEVE_API_NAME; the slots between them
        /// have no member here.
        /// </summary>
        BILGE = 13,
        WEEBLE_TANK = 21
    }

    public static class MINIMAP
    {
        public const int PPSQUARE = 5;
        public const int SCALE = 2;
        public const float PIXELS_TO_UNIT = 128f;
    }

    public static class MINI_MAP_VALUES
    {
        public const bool NO_APPLY = false;
    }

    public static class MINI_MAP_SPRITE
    {
        public static class COLOR
        {
            public const int NOT_DRAWN = 0;
        }
    }

    // Default and cancel button of GUIController.DisplayModalInfo
    public static class MODALDIALOG
    {
        /// <summary>
        /// DISPLAY and CLOSE are both 0, so the modal's default button and its cancel button are
        /// the same button.
        /// </summary>
        public const int DISPLAY = 0;
        public const int CLOSE = 0;
    }

    public static class PLANETS
    {
        /// <summary>
        /// Each name takes the number of another TELEPORTER.PLANETS entry (GRESHKO is TARTARUS), so
        /// they compare equal to those planets.
        /// </summary>
        public const int GRESHKO = TELEPORTER.PLANETS.TARTARUS;
        public const int PALIIS = TELEPORTER.PLANETS.METIS;
        public const int URSUUL = TELEPORTER.PLANETS.LELANTOS;
    }

    // Messages of the MSG_DIALOGUE panel (ShipDialogue.OpenWindow)
    public static class GAMEPLAY
    {
        public const int BORING_ACONVERSATIONS_ALIEN_PORTAL_PALIIS = 4;
        public const int BORING_ACONVERSATIONS_ALIEN_PORTAL_GRESHKO = 5;
        public const int BORING_ACONVERSATIONS_ALIEN_PORTAL_URSUUL = 6;
    }
}
