// MeshFG's mesh layers (Blocks.SPRITE_Z_TYPE); the animated items stand on TILE_DECOR2
public enum TILE_LAYERS
{
    TILE_DECOR2 = Blocks.SPRITE_Z_TYPE.ITEM,
    NUM_LAYERS = Blocks.SPRITE_Z_TYPE.Z_LEVELS,
}
