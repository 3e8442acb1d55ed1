// The ship computer's panels, in the order of the wheel's buttons (child index of WheelController)
public enum PanelWheel
{
    TELEPORT,
    INVENTORY,
    NETWORK,
    BUILD
}
