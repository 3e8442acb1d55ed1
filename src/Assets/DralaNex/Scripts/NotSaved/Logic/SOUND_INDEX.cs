// Sounds (Consts.SOUNDS) CameraFollow plays and re-pitches while the screen glitches
public static class SOUND_INDEX
{
    public const int SkullGlitch = Consts.SOUNDS.AURA_GLITCH;
    public const int EventLiquidFreezing = Consts.SOUNDS.FREEZER_TIC_TOK;
    public const int EventLiquidFreezing2 = Consts.SOUNDS.FREEZER_TERRATOR_ELECTRIC;
}
