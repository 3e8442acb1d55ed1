/*
 * Splits a tile level into 8×8-block chunks, with one Unity mesh per chunk per tile layer, and
 * edits those meshes in place as blocks are placed, hidden, re-skinned or animated. MeshFG_Init
 * must run first: it builds the [chunkX, chunkY, layer] grid of _MeshData records and their
 * GameObjects, which every other public method indexes by dividing block coordinates by 8. Each
 * _MeshData keeps its own vertex, UV and triangle lists; a hidden quad keeps its vertices but has
 * its winding reversed, and its slot is handed back to a later AddBlock call. Uploads to the GPU
 * either happen at once or wait in a small dirty queue that UpdateMeshDirty or UpdateMeshAll
 * flushes. CreateBorders separately builds randomly tiled grid meshes that frame the level on all
 * four sides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeshFG
{
    private const int MESH_SIZE = 1024;
    /// <summary>
    /// Chunk edge in blocks. Block coordinates map to a chunk by integer division by this and to a
    /// position inside it by the remainder, so block 19 lands in chunk 2 at local 3.
    /// </summary>
    private const int MESH_SIZE_IN_BLOCKS = 8; //8*8=64
    private const string MESH_GO_PREFIX = "BlockMesh_";
    private const string MESH_GO_NUM = "D3";
    /// <summary>
    /// Capacity of each chunk's stack of recently freed quad slots; the dirty-mesh queue is sized
    /// at twice this, 24 entries.
    /// </summary>
    private const int MAX_FREE_LIST_BUFFER = 12; // 6*4=24   !! must be multiple 4 and 6
    private const float MESH_Z_OFFSET = -0.05f;
    /// <summary>
    /// Frame budget of one sixtieth of a second: the load coroutines yield only once this much real
    /// time has passed since LevelController.lastLoadYieldTime.
    /// </summary>
    private const float LOAD_FRAME_YIELD_MAX = 0.016666668f;
    /// <summary>
    /// UpdateMeshAll checks the frame budget only after every 50 chunk uploads.
    /// </summary>
    private const int MESH_UPDATE_YIELD_MOD = 50;
    private const string SORTING_LAYER_TILES = "TilesFG";
    /// <summary>
    /// Width and height of a full border piece, in blocks.
    /// </summary>
    private const int BORDER_SIZE_IN_BLOCKS = 16;

    /// <summary>
    /// Chunk grid indexed [chunkX, chunkY, layer]; it is null until MeshFG_Init allocates it.
    /// </summary>
    private _MeshData[,,] _TheMeshes;

    /// <summary>
    /// Queue of chunks whose uploads are deferred; _dirtyMeshIdx is the last used entry and is -1
    /// when the queue is empty.
    /// </summary>
    private _dirtyMesh[] _dirtyMeshes = new _dirtyMesh[MAX_FREE_LIST_BUFFER * 2];
    private int _dirtyMeshIdx = -1;

    /// <summary>
    /// Drops each chunk's mesh and animator references but keeps the grid and the renderers; it
    /// requires MeshFG_Init to have run.
    /// </summary>
    public void ClrReferences()
    {
        int limZ = _TheMeshes.GetLength(2);
        int limY = _TheMeshes.GetLength(1);
        int limX = _TheMeshes.GetLength(0);

        for (int z = 0; z < limZ; ++z)
        {
            for (int y = 0; y < limY; ++y)
            {
                for (int x = 0; x < limX; ++x)
                {
                    _TheMeshes[x, y, z].Mesh = null;
                    _TheMeshes[x, y, z].MeshItemsAnimator = null;
                }
            }
        }
    }

    /// <summary>
    /// Coroutine that sizes the grid by rounding up, so a 100-block-wide level gets ceil(100/8) =
    /// 13 chunk columns, then creates one GameObject with a MeshFilter and MeshRenderer for every
    /// chunk and layer. It can yield at the start of a row and again halfway across it, so a caller
    /// must run it to completion before adding blocks.
    /// </summary>
    public IEnumerator MeshFG_Init(int worldID, int levelSizeWidth, int levelSizeHeight, GameObject meshContainer)
    {
        int numMeshesX = (int)Mathf.Ceil((float)levelSizeWidth / (float)MESH_SIZE_IN_BLOCKS);
        int numMeshesY = (int)Mathf.Ceil((float)levelSizeHeight / (float)MESH_SIZE_IN_BLOCKS);

        _TheMeshes = new _MeshData[numMeshesX, numMeshesY, (int)TILE_LAYERS.NUM_LAYERS];

        for (int y = 0; y < numMeshesY; ++y)
        {
            if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > LOAD_FRAME_YIELD_MAX)
            {
                yield return null;
                Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
            }

            for (int x = 0; x < numMeshesX; ++x)
            {
                // A second budget check at mid-row keeps one wide row from overrunning a frame.
                if (x == numMeshesX / 2)
                {
                    if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > LOAD_FRAME_YIELD_MAX)
                    {
                        yield return null;
                        Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
                    }
                }

                for (int z = 0; z < (int)TILE_LAYERS.NUM_LAYERS; ++z)
                {
                    //create new meshes
                    var theObj = new GameObject(MESH_GO_PREFIX + x.ToString(MESH_GO_NUM) + "_" + y.ToString(MESH_GO_NUM) + "_" + z);
                    var theMF = theObj.AddComponent<MeshFilter>();
                    var theMR = theObj.AddComponent<MeshRenderer>();
                    MeshItemsAnimator theAnim = null;
                    int atlasIndex = 0;

                    // Layer 4 uses atlas 4 and is the only layer that gets a MeshItemsAnimator,
                    // which is created disabled; layer 5 uses atlas 5; every other layer keeps
                    // atlas 0.
                    switch (z)
                    {
                        case 4:
                            atlasIndex = 4;
                            theAnim = theObj.AddComponent<MeshItemsAnimator>();
                            theAnim.theMR = theMR;
                            theAnim.enabled = false;
                            break;

                        case 5:
                            atlasIndex = 5;
                            break;
                    }

                    // Layers 1 to 3 draw with the emissive atlas material, while MeshAtlasID stays
                    // 0, so their UVs are still computed from atlas 0's grid.
                    if (atlasIndex == 0)
                    {
                        if (z == 1 ||
                            z == 2 ||
                            z == 3)
                        {
                            theMR.material = Globals.LevelController.SpriteAtlasEmis[0];
                        }
                        else
                        {
                            theMR.material = Globals.LevelController.SpriteAtlas[atlasIndex];
                        }
                    }
                    else
                    {
                        theMR.material = Globals.LevelController.SpriteAtlas[atlasIndex];
                    }

                    theMR.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                    theMR.receiveShadows = false;
                    theMR.sortingLayerName = SORTING_LAYER_TILES;
                    // Sorting order equals the layer index, so within the TilesFG sorting layer a
                    // higher layer draws over a lower one.
                    theMR.sortingOrder = z;

                    theObj.transform.parent = meshContainer.transform;
                    // Chunks are placed in container-local block units, so chunk (2, 1) sits at
                    // (16, 8) and its vertices only need local coordinates from 0 to 8.
                    theObj.transform.localPosition = new Vector3(x * MESH_SIZE_IN_BLOCKS, y * MESH_SIZE_IN_BLOCKS);
                    _TheMeshes[x, y, z] = new _MeshData();
                    // Keeps the filter's mesh so that the chunk's later SetVertices and
                    // SetTriangles calls change what this object renders.
                    _TheMeshes[x, y, z].Mesh = theMF.mesh;
                    _TheMeshes[x, y, z].MeshItemsAnimator = theAnim;
                    _TheMeshes[x, y, z].MeshAtlasID = atlasIndex;
                    _TheMeshes[x, y, z].MeshRenderer = theMR;
                }
            }
        }
    }

    /// <summary>
    /// Places one quad for block (x, y) on layer z and returns the index of its first entry in the
    /// chunk's triangle list; callers keep that value to pass later as t to RemoveBlock or as tri
    /// to UpdateUV. With mode 0 the upload is left to a later UpdateMeshAll or UpdateMeshDirty, so
    /// the new quad does not show until then.
    /// </summary>
    public int AddBlock(int x, int y, int spriteID, int z, float edgeOffsetX, float edgeOffsetY, int rot, int updateDirty)
    {
        //update a mesh, and return the block index

        // dirty meshes handle
        // 0 -> we are about to add a few blocks to mesh so dont bother updating the mesh every edit
        // 1 -> flag the mesh as dirty so it gets refreshed later
        // 2 -> this is a oner so go ahead and update mesh
        int meshX = x / MESH_SIZE_IN_BLOCKS;
        int meshY = y / MESH_SIZE_IN_BLOCKS;

        //if using _localpos then just need to % by mesh size
        float _localPosX = (((float)x / (float)MESH_SIZE_IN_BLOCKS) % 1f) * MESH_SIZE_IN_BLOCKS + edgeOffsetX;
        float _localPosY = (((float)y / (float)MESH_SIZE_IN_BLOCKS) % 1f) * MESH_SIZE_IN_BLOCKS + edgeOffsetY;

        int blockIDX = _TheMeshes[meshX, meshY, z].AddBlock(_localPosX, _localPosY, rot, spriteID);

        // Mode 1 queues both the vertex/UV upload and the triangle upload for this chunk.
        if (updateDirty == 1)
        {
            UpdateDrity(meshX, meshY, z, true, true);
        }

        // Mode 2 uploads the whole chunk now and leaves the dirty queue alone.
        if (updateDirty == 2)
        {
            _TheMeshes[meshX, meshY, z].UpdateMesh();
        }

        return blockIDX;
    }

    /// <summary>
    /// Coroutine that re-uploads every chunk of every layer and yields when the frame budget is
    /// spent. It ends by emptying the dirty queue, since every queued chunk has just been uploaded
    /// in full.
    /// </summary>
    public IEnumerator UpdateMeshAll() //for edittool functionality and not used on game normally 
    {
        int limZ = _TheMeshes.GetLength(2);
        int limY = _TheMeshes.GetLength(1);
        int limX = _TheMeshes.GetLength(0);
        int yieldCount = 0;

        for (int z = 0; z < limZ; ++z)
        {
            for (int y = 0; y < limY; ++y)
            {
                for (int x = 0; x < limX; ++x)
                {
                    _TheMeshes[x, y, z].UpdateMesh();
                    ++yieldCount;
                    if (yieldCount % MESH_UPDATE_YIELD_MOD == 0)
                    {
                        if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > LOAD_FRAME_YIELD_MAX)
                        {
                            yield return null;
                            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
                        }
                    }
                }
            }
        }

        _dirtyMeshIdx = -1;
    }

    /// <summary>
    /// Applies only the flagged uploads of each queued chunk, then empties the queue; edits queued
    /// in a frame need this call before they show.
    /// </summary>
    public void UpdateMeshDirty()
    {
        for (int i = 0; i <= _dirtyMeshIdx; ++i)
        {
            _TheMeshes[_dirtyMeshes[i].x, _dirtyMeshes[i].y, _dirtyMeshes[i].z].UpdateMeshRefresh(_dirtyMeshes[i].triUpd, _dirtyMeshes[i].vectUpd);
        }

        _dirtyMeshIdx = -1;
    }

    /// <summary>
    /// Hides a quad by reversing its winding and records its slot for reuse; t must be the triangle
    /// index AddBlock returned for this block. Only the triangle list changes, so only a triangle
    /// upload is queued.
    /// </summary>
    public void RemoveBlock(int x, int y, int z, int t)
    {
        //not literally removing the block but just hiding it from being rendered 
        int meshX = x / MESH_SIZE_IN_BLOCKS;
        int meshY = y / MESH_SIZE_IN_BLOCKS;

        //Flip the triangles so the quad gets culled and now we have triangles to re-use
        _TheMeshes[meshX, meshY, z].FlipBlockTris(t);
        UpdateDrity(meshX, meshY, z, false, true);
    }

    /// <summary>
    /// Re-skins an existing quad: tri picks the quad, and the new UVs are uploaded at once instead
    /// of being queued.
    /// </summary>
    public void UpdateUV(int x, int y, int spriteID, int z, float edgeOffsetX, float edgeOffsetY, int tri)
    {
        int meshX = x / MESH_SIZE_IN_BLOCKS;
        int meshY = y / MESH_SIZE_IN_BLOCKS;
        float _localPosX = (((float)x / (float)MESH_SIZE_IN_BLOCKS) % 1f) * MESH_SIZE_IN_BLOCKS + edgeOffsetX;
        float _localPosY = (((float)y / (float)MESH_SIZE_IN_BLOCKS) % 1f) * MESH_SIZE_IN_BLOCKS + edgeOffsetY;

        _TheMeshes[meshX, meshY, z].UpdateUV(_localPosX, _localPosY, spriteID, tri);
    }

    /// <summary>
    /// Registers a frame cycle with the animator of the TILE_DECOR2 layer in the chunk that holds
    /// (x, y). MeshFG_Init creates an animator only for layer index 4; on any other layer this
    /// reference is null.
    /// </summary>
    public void AddAnimations(int atlasIndexStart, int startFrame, int numFrames, int tri, int x, int y, float animSpeed)
    {
        int meshX = x / MESH_SIZE_IN_BLOCKS;
        int meshY = y / MESH_SIZE_IN_BLOCKS;
        _TheMeshes[meshX, meshY, (int)TILE_LAYERS.TILE_DECOR2].MeshItemsAnimator.AddAnimation(atlasIndexStart, startFrame, numFrames, tri, x, y, animSpeed);
    }

    /// <summary>
    /// Stops the cycle registered for exactly this block coordinate on the same layer.
    /// </summary>
    public void RemoveAnimation(int x, int y)
    {
        int meshX = x / MESH_SIZE_IN_BLOCKS;
        int meshY = y / MESH_SIZE_IN_BLOCKS;
        _TheMeshes[meshX, meshY, (int)TILE_LAYERS.TILE_DECOR2].MeshItemsAnimator.RemoveAnimation(x, y);
    }

    /// <summary>
    /// Finds or adds the queue entry for a chunk and ORs in the requested flags, so repeated edits
    /// to one chunk share one entry and one upload. When all 24 entries are in use and a new chunk
    /// arrives, the whole queue is flushed first, so the 25th distinct chunk starts a fresh queue
    /// at entry 0.
    /// </summary>
    private void UpdateDrity(int meshX, int meshY, int meshZ, bool updateVect, bool updateTri)
    {
        //flags this mesh as needing to be updated after tile mapping...
        int idx = -1;
        for (int i = 0; i <= _dirtyMeshIdx; ++i)
        {
            if (_dirtyMeshes[i].x == meshX && _dirtyMeshes[i].y == meshY && _dirtyMeshes[i].z == meshZ)
            {
                idx = i;
                break;
            }
        }

        if (idx == -1) //new dirty entry needed
        {
            if (_dirtyMeshIdx + 1 == _dirtyMeshes.Length)
            {
                UpdateMeshDirty();
                _dirtyMeshIdx = -1;
            }

            _dirtyMeshIdx++;
            _dirtyMeshes[_dirtyMeshIdx].x = meshX;
            _dirtyMeshes[_dirtyMeshIdx].y = meshY;
            _dirtyMeshes[_dirtyMeshIdx].z = meshZ;
            // The flags start false because the struct slot can still hold values from an entry
            // that was already flushed.
            _dirtyMeshes[_dirtyMeshIdx].vectUpd = false;
            _dirtyMeshes[_dirtyMeshIdx].triUpd = false;
            idx = _dirtyMeshIdx;
        }

        if (updateVect) _dirtyMeshes[idx].vectUpd = true;
        if (updateTri) _dirtyMeshes[idx].triUpd = true;
    }

    /// <summary>
    /// Frames the level with border pieces 16 blocks deep on every side, parented under
    /// LevelController.borderGroup and all drawn with atlas 0. The top and bottom strips reach 16
    /// blocks past both ends so they also fill the corners; the left and right strips span only the
    /// level height.
    /// </summary>
    public void CreateBorders()
    {
        int _borderWidth = BORDER_SIZE_IN_BLOCKS;
        int _borderHeight = BORDER_SIZE_IN_BLOCKS;
        int _width = Globals.LevelController.CurrInfo.levelSizeWidth;
        int _height = Globals.LevelController.CurrInfo.levelSizeHeight;

        // Lower-left UV corner for every sprite in the range AtlasInfo[0][3][0]. Per sprite,
        // column = spriteID mod the atlas width in sprites and row = spriteID / that width, each
        // scaled by one bordered cell and inset by one pixel; with a width of 16 sprites, ID 35
        // gives column 3, row 2.
        Vector2[] myUVs = new Vector2[SpriteInfo.AtlasInfo[0][3][0].AtlasIndexNum];
        MeshFilter mf;
        int atlasIxNum = SpriteInfo.AtlasInfo[0][3][0].AtlasNum;
        for (int i = 0; i < SpriteInfo.AtlasInfo[0][3][0].AtlasIndexNum; i++)
        {
            int spriteID = SpriteInfo.AtlasInfo[0][3][0].AtlasIndexStart + i;
            float blockUX = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[atlasIxNum] * ((((float)spriteID / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[atlasIxNum]) % 1f) * (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[atlasIxNum]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[atlasIxNum];
            float blockUY = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[atlasIxNum] * ((int)((float)spriteID / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[atlasIxNum])) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[atlasIxNum];
            myUVs[i] = new Vector2(blockUX, blockUY);
        }

        Mesh gridMesh;
        // Every full-size top and bottom piece shares this one mesh, so they all repeat the same
        // random tile pattern.
        gridMesh = CreateGridMesh(_borderWidth, _borderHeight, myUVs); //blockWidth and blockHeight, not pixel widths
        gridMesh.name = "BoarderMesh1";

        {//block
            // Pieces start at x = -16, so pieces 0 to n-2 cover -16 up to (n-2)*16, and the last
            // one fills the gap to width + 16. For width 100: n = 9, the full pieces cover -16 to
            // 112, and the last is 100 - 6*16 = 4 blocks wide, ending at 116.
            int numBorderBitsX = (_width / _borderWidth) + 3; //enough to cover width plus extra blocks past both ends - partial block remainders are handled below...
            for (int i = 0; i < numBorderBitsX; ++i)
            {
                if (i == numBorderBitsX - 1)
                {
                    int borderWidthUpd = ((numBorderBitsX - 3) * _borderWidth);
                    borderWidthUpd = _width - borderWidthUpd;
                    // When width is a multiple of 16 the full pieces already end at width + 16.
                    if (borderWidthUpd == 0) break; //we dont need this last one..
                    gridMesh = CreateGridMesh(borderWidthUpd, _borderHeight, myUVs); //now make a final last remainder block
                    gridMesh.name = "BoarderMesh2";
                }

                //bottom
                var groundLeft = new GameObject("border_bottom_" + i);
                groundLeft.transform.parent = Globals.LevelController.borderGroup.transform;
                mf = groundLeft.AddComponent<MeshFilter>();
                MeshRenderer groundLeftMR = groundLeft.AddComponent<MeshRenderer>();
                groundLeftMR.material = Globals.LevelController.SpriteAtlas[0];
                groundLeftMR.sortingLayerName = SORTING_LAYER_TILES;
                // World position, set after parenting; the bottom row sits 16 blocks below y = 0,
                // and the top row starts at y = height.
                groundLeft.transform.position = new Vector2(i * _borderWidth - _borderWidth, -_borderHeight);
                mf.mesh = gridMesh;

                //top
                var groundLeft2 = new GameObject("border_top_" + i);
                groundLeft2.transform.parent = Globals.LevelController.borderGroup.transform;
                mf = groundLeft2.AddComponent<MeshFilter>();
                MeshRenderer groundLeft2MR = groundLeft2.AddComponent<MeshRenderer>();
                groundLeft2MR.material = Globals.LevelController.SpriteAtlas[0];
                groundLeft2MR.sortingLayerName = SORTING_LAYER_TILES;
                groundLeft2.transform.position = new Vector2(i * _borderWidth - _borderWidth, _height);
                mf.mesh = gridMesh;
            }
        }

        {//now do side ones (same as ones above but swapped x/y for width and height and placed on the left and right sides instead of bottom and top)

            // Side pieces start at y = 0 and need no corner overhang, so the last piece fills from
            // i*16 up to height. Height 40 gives n = 3 with an 8-block remainder; height 32 gives
            // a zero remainder and no third piece.
            int numBorderBitsY = (_height / _borderHeight) + 1; //enough to cover height

            // A fresh random grid, so the side pieces do not copy the top and bottom pattern.
            gridMesh = CreateGridMesh(_borderWidth, _borderHeight, myUVs); //blockWidth and blockHeight, not pixel widths
            gridMesh.name = "BoarderMesh3";

            {//block
                for (int i = 0; i < numBorderBitsY; ++i)
                {
                    if (i == numBorderBitsY - 1)
                    {
                        int borderHeightUpd = i * _borderHeight; //we must do a remainder block if the height/widths dont fit border size perfectly, so do a final remainder one now....
                        borderHeightUpd = _height - borderHeightUpd;
                        if (borderHeightUpd == 0) break; //we dont need this last one..
                        gridMesh = CreateGridMesh(_borderWidth, borderHeightUpd, myUVs); //now make a final last remainder block
                        gridMesh.name = "BoarderMesh4";
                    }

                    //left
                    var groundLeft = new GameObject("border_left_" + i);
                    groundLeft.transform.parent = Globals.LevelController.borderGroup.transform;
                    mf = groundLeft.AddComponent<MeshFilter>();
                    MeshRenderer groundLeftMR = groundLeft.AddComponent<MeshRenderer>();
                    groundLeftMR.material = Globals.LevelController.SpriteAtlas[0];
                    groundLeftMR.sortingLayerName = SORTING_LAYER_TILES;
                    // Left pieces sit at x = -16 and right pieces at x = width, flush against the
                    // level.
                    groundLeft.transform.position = new Vector2(-_borderWidth, i * _borderHeight);
                    mf.mesh = gridMesh;

                    //right
                    var groundLeft2 = new GameObject("border_right_" + i);
                    groundLeft2.transform.parent = Globals.LevelController.borderGroup.transform;
                    mf = groundLeft2.AddComponent<MeshFilter>();
                    MeshRenderer groundLeft2MR = groundLeft2.AddComponent<MeshRenderer>();
                    groundLeft2MR.material = Globals.LevelController.SpriteAtlas[0];
                    groundLeft2MR.sortingLayerName = SORTING_LAYER_TILES;
                    groundLeft2.transform.position = new Vector2(_width, i * _borderHeight);
                    mf.mesh = gridMesh;
                }
            }
        }
    }
    /// <summary>
    /// Builds an x-by-y grid of unit quads with four unshared vertices each, so every quad can show
    /// its own randomly chosen sprite from myUVs.
    /// </summary>
    private Mesh CreateGridMesh(int x, int y, Vector2[] myUVs)
    {
        //build a grid mesh here because we need control of the UVs for every quad

        Mesh mesh = new Mesh();
        List<Vector3> newVertices = new List<Vector3>();

        List<int> newTriangles = new List<int>();
        int vert = 0;

        List<Vector2> newUV = new List<Vector2>();
        int spriteIDrand;

        int atlasIxNum = SpriteInfo.AtlasInfo[0][3][0].AtlasNum;
        for (int q = 0; q < y; q++)
        {
            for (int p = 0; p < x; p++)
            {
                // Corners go bottom-left, top-left, top-right, bottom-right; triangles (0,1,3) and
                // (3,1,2) wind clockwise with x to the right and y up, the same layout
                // _MeshData.AddBlock uses.
                newVertices.Add(new Vector2(p, q));
                newVertices.Add(new Vector2(p, q + 1));
                newVertices.Add(new Vector2(p + 1, q + 1));
                newVertices.Add(new Vector2(p + 1, q));

                newTriangles.Add(vert + 0);
                newTriangles.Add(vert + 1);
                newTriangles.Add(vert + 3);
                newTriangles.Add(vert + 3);
                newTriangles.Add(vert + 1);
                newTriangles.Add(vert + 2);
                vert += 4;

                //UVs follow the same order as the verts above
                if (Globals.DataStoreGeneral.CurrWorldID == 0)
                {
                    // Range's int upper bound is exclusive, so this picks entries 0 to 8 and needs
                    // myUVs to hold at least 9 entries.
                    spriteIDrand = UnityEngine.Random.Range(0, 9); //first world only picks from the first border sprites
                }
                else
                {
                    spriteIDrand = UnityEngine.Random.Range(0, myUVs.Length);
                }

                newUV.Add(myUVs[spriteIDrand]);
                // Each corner adds one sprite cell in UV units to the lower-left UV, in the same
                // order as the vertices.
                newUV.Add(myUVs[spriteIDrand] + new Vector2(0, Consts.SPRITES.ATLAS_ONE_UV_UNIT[atlasIxNum]));
                newUV.Add(myUVs[spriteIDrand] + new Vector2(Consts.SPRITES.ATLAS_ONE_UV_UNIT[atlasIxNum], Consts.SPRITES.ATLAS_ONE_UV_UNIT[atlasIxNum]));
                newUV.Add(myUVs[spriteIDrand] + new Vector2(Consts.SPRITES.ATLAS_ONE_UV_UNIT[atlasIxNum], 0));
            }
        }

        // Vertices are set before triangles because Unity rejects triangle indices beyond the
        // current vertex count.
        mesh.SetVertices(newVertices);
        mesh.SetTriangles(newTriangles, 0);
        mesh.SetUVs(0, newUV);
        mesh.normals = null;
        return (mesh);
    }

    /// <summary>
    /// State of one chunk on one layer: CPU-side vertex, UV and triangle lists that grow by 4, 4
    /// and 6 entries per new quad, plus a two-level store of hidden quads whose slots AddBlock
    /// refills.
    /// </summary>
    private class _MeshData
    {
        private const int BLOCK_VERT_RESERVE_SIZE = MESH_SIZE_IN_BLOCKS * MESH_SIZE_IN_BLOCKS * 4;
        private const int BLOCK_TRI_RESERVE_SIZE = MESH_SIZE_IN_BLOCKS * MESH_SIZE_IN_BLOCKS * 6;
        private const float MESH_BOUNDS_CENTER = MESH_SIZE_IN_BLOCKS * 0.5f;

        /// <summary>
        /// Initial capacities fit one quad per block, 256 vertices and 384 triangle indices; more
        /// quads than that only grow the lists.
        /// </summary>
        private List<Vector3> _v = new List<Vector3>(BLOCK_VERT_RESERVE_SIZE);
        private List<Vector2> _u = new List<Vector2>(BLOCK_VERT_RESERVE_SIZE);
        private List<int> _t = new List<int>(BLOCK_TRI_RESERVE_SIZE);
        /// <summary>
        /// Holds hidden-quad slots once the 12-entry buffer is full. Values here and in the buffer
        /// are the triangle index just past the quad's first entry.
        /// </summary>
        private List<int> _triFreeList = new List<int>(BLOCK_TRI_RESERVE_SIZE);

        /// <summary>
        /// Number of filled entries in _triFreeListBuffer, which is used as a stack.
        /// </summary>
        private int _reUseBuffer;
        private int[] _triFreeListBuffer = new int[MAX_FREE_LIST_BUFFER];
        /// <summary>
        /// A center of (4, 4) and a size of 8 match the chunk's local block area from 0 to 8;
        /// UpdateMesh and UpdateMeshRefresh assign these bounds instead of letting Unity recompute
        /// them.
        /// </summary>
        private Bounds _meshBounds = new Bounds(new Vector3(MESH_BOUNDS_CENTER, MESH_BOUNDS_CENTER, 0), 
                                                new Vector3(MESH_SIZE_IN_BLOCKS, MESH_SIZE_IN_BLOCKS, 0));    //fixed bounds so they dont need recalculating every update

        private Mesh _mesh;
        private MeshItemsAnimator _theAnim;
        private int _meshAtlasID;
        public MeshRenderer MeshRenderer;

        public Mesh Mesh
        {
            set
            {
                _mesh = value;
            }
        }

        public MeshItemsAnimator MeshItemsAnimator
        {
            get
            {
                return _theAnim;
            }

            set
            {
                _theAnim = value;
            }
        }

        /// <summary>
        /// A negative index appends; any other index overwrites that slot. AddBlock relies on its
        /// starting indices of -4 and -6 staying negative through every offset it adds.
        /// </summary>
        private void AddOrReUseV(Vector3 v, int vIdx)
        {
            if (vIdx < 0) //then add new
            {
                _v.Add(v);
            }
            else //reuse
            {
                _v[vIdx] = v;
            }
        }

        private void AddOrReUseU(Vector2 u, int uIdx)
        {
            if (uIdx < 0) //then add new
            {
                _u.Add(u);
            }
            else  //reuse
            {
                _u[uIdx] = u;
            }
        }

        private void AddOrReUseT(int t, int tIdx)
        {
            if (tIdx < 0) //then add new
            {
                _t.Add(t);
            }
            else  //reuse
            {
                _t[tIdx] = t;
            }
        }

        public int MeshAtlasID
        {
            get
            {
                return _meshAtlasID;
            }

            set
            {
                _meshAtlasID = value;
            }
        }

        /// <summary>
        /// t is the quad's first triangle index. Swapping entries 0/1 and 3/4 turns (a,b,d),(d,b,c)
        /// into (b,a,d),(b,d,c), which reverses the winding of both triangles but keeps the
        /// vertices.
        /// </summary>
        public void FlipBlockTris(int t)
        {
            //swap the triangle indices so the quad is culled and we are able to reuse it...

            int thVal = _t[t];
            _t[t] = _t[t + 1];
            _t[t + 1] = thVal;

            thVal = _t[t + 3];
            _t[t + 3] = _t[t + 4];
            _t[t + 4] = thVal;

            // When the buffer holds 12 entries, its newest entry moves to _triFreeList and its
            // slot takes the new one, so the first 11 freed slots stay in the buffer.
            if (_reUseBuffer == MAX_FREE_LIST_BUFFER)
            {
                _triFreeList.Add(_triFreeListBuffer[_reUseBuffer - 1]);
                _reUseBuffer--;
            }

            _triFreeListBuffer[_reUseBuffer++] = t + 1; //+1 because after the flip that slot holds the quad's first vertex index
        }

        /// <summary>
        /// Full upload: vertices first so the triangle indices are valid, then triangles without
        /// recomputing bounds, then UVs, which must match the vertex count, and finally the fixed
        /// bounds.
        /// </summary>
        public void UpdateMesh()
        {
            _mesh.SetVertices(_v);
            _mesh.SetTriangles(_t, 0, false);
            _mesh.SetUVs(0, _u);
            _mesh.bounds = _meshBounds;
        }

        /// <summary>
        /// Partial upload driven by the dirty flags, with the triangle flag first, as
        /// UpdateMeshDirty passes it. With only the triangle flag set, as RemoveBlock queues,
        /// vertices and UVs are not sent again.
        /// </summary>
        public void UpdateMeshRefresh(bool updateTri, bool updateVect)
        {
            if (updateVect)
            {
                _mesh.SetVertices(_v);
                _mesh.SetUVs(0, _u);
            }

            if (updateTri)
            {
                _mesh.SetTriangles(_t, 0, false);
            }

            _mesh.bounds = _meshBounds;
        }

        /// <summary>
        /// Writes the unrotated corner layout to the four vertices that start at _t[tri] and
        /// uploads the UVs at once. It expects a quad that has not been flipped, since only then is
        /// _t[tri] the quad's first vertex.
        /// </summary>
        public void UpdateUV(float meshBlockLocalX, float meshBlockLocalY, int spriteID, int tri)
        {//called for edits, restores and atlas animations
            // Same sprite-cell formula as in CreateBorders, but using this chunk's atlas.
            float blockUX = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[_meshAtlasID] * ((((float)spriteID / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[_meshAtlasID]) % 1f) * (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[_meshAtlasID]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[_meshAtlasID];
            float blockUY = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[_meshAtlasID] * ((int)((float)spriteID / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[_meshAtlasID])) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[_meshAtlasID];

            AddOrReUseU(new Vector2(blockUX, blockUY), _t[tri]);
            AddOrReUseU(new Vector2(blockUX, blockUY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID]), _t[tri] + 1);
            AddOrReUseU(new Vector2(blockUX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID], blockUY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID]), _t[tri] + 2);
            AddOrReUseU(new Vector2(blockUX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID], blockUY), _t[tri] + 3);
            _mesh.SetUVs(0, _u);
        }

        /// <summary>
        /// Writes one quad at local (x, y) and returns its first triangle index. A new quad
        /// appends: with 8 vertices and 12 indices already present, it gets vertices 8–11 and
        /// triangles 8,9,11,11,9,10 at entries 12–17, and returns 12.
        /// </summary>
        public int AddBlock(float meshBlockLocalX, float meshBlockLocalY, int rot, int spriteID)
        {
            //Vertex order: based on quad triangle orientation
            //4, 1
            //3, 2

            int _tLocIdx = -4; //negatives because AddOrReUse methods add new entries for them
            int _trLocIdx = -6;

            int blockIDX;
            int triIDX;
            if (_reUseBuffer != 0 && rot == 0) //only reuse buffered quads for unrotated blocks
            {
                _reUseBuffer--;
                _trLocIdx = _triFreeListBuffer[_reUseBuffer];
                _tLocIdx = _t[_trLocIdx];
                // Steps back from t+1 to t, the quad's first triangle entry; the six writes below
                // restore the original winding.
                _trLocIdx--;
                blockIDX = _tLocIdx;
                triIDX = _trLocIdx;
            }
            else if (_triFreeList.Count != 0 && rot == 0) //reuse quads that overflowed the buffer
            {
                _trLocIdx = _triFreeList[_triFreeList.Count - 1];
                _tLocIdx = _t[_trLocIdx];
                _trLocIdx--;
                _triFreeList.RemoveAt(_triFreeList.Count - 1);
                blockIDX = _tLocIdx;
                triIDX = _trLocIdx;
            }
            else
            {
                blockIDX = _v.Count; //same as new idx..
                triIDX = _t.Count; //same as new idx..
            }

            AddOrReUseV(new Vector3(meshBlockLocalX, meshBlockLocalY), _tLocIdx); //3
            AddOrReUseV(new Vector3(meshBlockLocalX, meshBlockLocalY + 1f), _tLocIdx + 1); //2

            AddOrReUseV(new Vector3(meshBlockLocalX + 1f, meshBlockLocalY + 1f), _tLocIdx + 2); //1
            AddOrReUseV(new Vector3(meshBlockLocalX + 1f, meshBlockLocalY), _tLocIdx + 3);//4

            AddOrReUseT(blockIDX, _trLocIdx);
            AddOrReUseT(blockIDX + 1, _trLocIdx + 1);
            AddOrReUseT(blockIDX + 3, _trLocIdx + 2);
            AddOrReUseT(blockIDX + 3, _trLocIdx + 3);
            AddOrReUseT(blockIDX + 1, _trLocIdx + 4);
            AddOrReUseT(blockIDX + 2, _trLocIdx + 5);

            float blockUX = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[_meshAtlasID] * ((((float)spriteID / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[_meshAtlasID]) % 1f) * (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[_meshAtlasID]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[_meshAtlasID];
            float blockUY = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[_meshAtlasID] * ((int)((float)spriteID / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[_meshAtlasID])) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[_meshAtlasID];

            // For a new quad every index is negative, so the four calls append in call order and
            // that order alone rotates the sprite: in case 1 the bottom-left vertex gets the
            // bottom-right UV corner. With real indices every case writes the same mapping, which
            // is why reuse is limited to rot == 0.
            switch (rot)
            {
                case 0:
                    AddOrReUseU(new Vector2(blockUX, blockUY), _tLocIdx);
                    AddOrReUseU(new Vector2(blockUX, blockUY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID]), _tLocIdx + 1);
                    AddOrReUseU(new Vector2(blockUX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID], blockUY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID]), _tLocIdx + 2);
                    AddOrReUseU(new Vector2(blockUX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID], blockUY), _tLocIdx + 3);
                    break;

                case 1:
                    AddOrReUseU(new Vector2(blockUX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID], blockUY), _tLocIdx + 3);
                    AddOrReUseU(new Vector2(blockUX, blockUY), _tLocIdx);
                    AddOrReUseU(new Vector2(blockUX, blockUY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID]), _tLocIdx + 1);
                    AddOrReUseU(new Vector2(blockUX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID], blockUY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID]), _tLocIdx + 2);
                    break;

                case 2:
                    AddOrReUseU(new Vector2(blockUX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID], blockUY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID]), _tLocIdx + 2);
                    AddOrReUseU(new Vector2(blockUX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID], blockUY), _tLocIdx + 3);
                    AddOrReUseU(new Vector2(blockUX, blockUY), _tLocIdx);
                    AddOrReUseU(new Vector2(blockUX, blockUY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID]), _tLocIdx + 1);
                    break;

                case 3:
                    AddOrReUseU(new Vector2(blockUX, blockUY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID]), _tLocIdx + 1);
                    AddOrReUseU(new Vector2(blockUX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID], blockUY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID]), _tLocIdx + 2);
                    AddOrReUseU(new Vector2(blockUX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_meshAtlasID], blockUY), _tLocIdx + 3);
                    AddOrReUseU(new Vector2(blockUX, blockUY), _tLocIdx);
                    break;

                default:
                    break;
            }

            return triIDX;
        }
    }

    /// <summary>
    /// Queue entry: the chunk's coordinates and the uploads it still needs.
    /// </summary>
    private struct _dirtyMesh
    {
        public int x, y, z;
        public bool vectUpd, triUpd;
    }
}
