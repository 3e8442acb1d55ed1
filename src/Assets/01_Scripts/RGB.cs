/// <summary>
/// Opacity (alpha) values for both ends of the 0 to 1 range.
/// </summary>
public static class RGB
{
    public static class OPACITY
    {
        public const float _INVISIBLE = 0f;
        public const float _FULLY_OPAQUE = 1f;
    }
}
