using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.U2D;
using System.Collections;
using Cinemachine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;
using TMPro;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using UnityEngine.EventSystems;
using static UnityEngine.GraphicsBuffer;
using static PhysBlockController;
using static Consts;

/// <summary>
/// Awake stores this instance in Globals.PhysBlockController, and other code reaches block, chest
/// and puzzle state through that reference.
/// </summary>
public class PhysBlockController : MonoBehaviour
{
    /// <summary>
    /// The single value is cast to int to pick this controller's entry in SpriteInfo.AtlasInfo,
    /// both in Init and in the BlockTypeData mesh array size.
    /// </summary>
    public enum SKINTYPE
    {
        PHYS_BLOCK = SpriteInfo.SPRITE_TYPES.BLOCK_PHYS,
    }

    /// <summary>
    /// Passed to AnimationSet when each dust animator is configured in Init; ANIM_MAGIC_PUFF is the
    /// sprite sheet and ATLAS_GR_MAGIC the atlas argument.
    /// </summary>
    public static class SPRITE_SHEET_POINTERS
    {
        public const int ANIM_MAGIC_PUFF = SpriteInfo.SPRITE_TYPES.PHYSBLOCK_DUST_ANIM;
        public const int ATLAS_GR_MAGIC = 0;
    }

    /// <summary>
    /// Each value aliases a SOUNDS constant and is cast to int for Globals.SoundController, so a
    /// member's name need not match the sound it plays: THUD_1 plays the drag-pull sound and
    /// DUST_FALL the block-stop sound.
    /// </summary>
    public enum GAME_SOUND_INDEXER
    {
        PUSH_1 = SOUNDS.PHYS_BLOCK_DRAG_PUSH,
        THUD_1 = SOUNDS.PHYS_BLOCK_DRAG_PULL,
        DUST_FALL = SOUNDS.PHYSBLOCK_STOP,
        HORN_1 = SOUNDS.PUZLLE_COMPLETE,
        HORN_2 = SOUNDS.PUZLLE_CORRECT_BLOCK,
        HORN_3 = SOUNDS.PUZLLE_WRONG_BLOCK,
        PUZZLE_RESET = SOUNDS.PUZLLE_RESET,
        THWOCK_0 = SOUNDS.DOOR_UNLOCK,
        SQUISH = SOUNDS.PLAYER_CRUSH,
        MUSIC_BOSS = SOUNDS.MUSIC_GAME_TERRATOR_BATTLE_AURA,
    }

    /// <summary>
    /// Message ids used both to build modal text through AddStaticParams and as the last argument
    /// to DisplayModalInfo.
    /// </summary>
    public static class STATIC_PARAMS_MSGS
    {
        public const int FIRST_PUZZLE_COMPLETE = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_01_MESSAGE_06;
        public const int INFO_ROOM_RESET = UI_INFO.GAME_MSGS.MSG.TUTORIAL_STAGE_01_MESSAGE_12;
    }

    /// <summary>
    /// Ids handed to IssueMsg; the first two reuse the modal ids so the modal and the follow-up
    /// message refer to the same entry.
    /// </summary>
    public static class PIRATE_MSGS
    {
        public const int FIRST_PUZZLE_COMPLETE = STATIC_PARAMS_MSGS.FIRST_PUZZLE_COMPLETE;
        public const int INFO_ROOM_RESET = STATIC_PARAMS_MSGS.INFO_ROOM_RESET;
        public const int FIRST_PUZZLE_COMPLETED_4_TREASURE = UI_INFO.GAME_MSGS.MSG.PUZZLE_COMPLETE_FIRST_TIME;
        public const int FIRST_PUZZLE_COMPLETED_5_TERRATORS = UI_INFO.GAME_MSGS.MSG.PUZZLE_COMPLETE_FIRST_TIME_TERRATOR;
        public const int DEFENDER_1 = UI_INFO.GAME_MSGS.MSG.FINAL_TERRATORS_SPAWN;
    }

    /// <summary>
    /// DONE is compared with TutorialStage in CompletePuzzle to choose between the tutorial modal
    /// and the ordinary first-puzzle message.
    /// </summary>
    public static class TUTORIAL_STAGES
    {
        public const int DONE = INVENT.TUTORIAL.STAGES.TUT_DONE;
    }

    /// <summary>
    /// Cast to int and passed to FixturePuzzleChest.SpawnChest: SPAWN for ordinary puzzle chests,
    /// SPAWN_BOSS for the final chest in SpawnFinalChest.
    /// </summary>
    public enum PUZZLE_RETURN_TYPE
    {
        SPAWN = 1,
        SPAWN_BOSS = 3,
    }

    /// <summary>
    /// Cast to int and passed to TerratorSpawner.Summon in SpawnFinalChestCO.
    /// </summary>
    public enum BOSS_SPAWN
    {
        GR = TERRATOR.TYPE.BOSS,
    }

    /// <summary>
    /// Coroutine that fills blockTypeInfo, loads one mesh per type and four prefabs, builds the ten
    /// pool slots and makes a UV-mapped copy of each type mesh for every atlas. Every
    /// Resources.LoadAsync is yielded before its asset is read, and the pool and atlas loops also
    /// yield whenever more than 1/60 s has passed since the level's last load yield. It ends by
    /// zeroing PhysBlocksActive.
    /// </summary>
    public IEnumerator Init()
    {
        // uniqSprites sizes every per-type array. Sprite indices are numbered across all types
        // (type 0 uses index 0, type 1 uses 1 and 2, up to type 9 using 24 to 26), so 27 indices
        // are written below and uniqSprites must be at least 27.
        int uniqSprites = SpriteInfo.AtlasInfo[(int)SKINTYPE.PHYS_BLOCK][0][0].AtlasIndexNum;
        int i;

        //FILL IN TYPE DATA
        for (i = 0; i < blockTypeInfo.Length; i++)
        {
            // blockTypeInfo is created with ten entries at its declaration; each gets a fresh
            // BlockTypeData, whose constructor also sizes the meshes array to the number of
            // phys-block atlases.
            blockTypeInfo[i] = new BlockTypeData();
            blockTypeInfo[i].blocks = new Utils.IntVector2[uniqSprites];
            blockTypeInfo[i].topBlock = new bool[uniqSprites];
            blockTypeInfo[i].bottomBlock = new bool[uniqSprites];
            blockTypeInfo[i].leftBlock = new bool[uniqSprites];
            blockTypeInfo[i].rightBlock = new bool[uniqSprites];

            // Every index starts unused at (-1,-1) with no edge flags; later loops compare entries
            // with PHYS_BLOCKS.PHYS_BLOCK_NOT_USED to skip the indices a type does not own.
            for (int m = 0; m < uniqSprites; m++)
            {
                blockTypeInfo[i].blocks[m] = new Utils.IntVector2(-1, -1);
                blockTypeInfo[i].topBlock[m] = false;
                blockTypeInfo[i].bottomBlock[m] = false;
                blockTypeInfo[i].leftBlock[m] = false;
                blockTypeInfo[i].rightBlock[m] = false;
            }
        }

        //1x1
        //---
        Mesh[] ThePhysMeshes = new Mesh[blockTypeInfo.Length];
        // For each type, numCols and numRows are the bounding box in cells, blocks maps a sprite
        // index to a cell offset from the bottom-left (X right, Y up), the four flag arrays mark
        // segments on each exposed edge, and colliderPoints outlines the shape in cell units.
        int bt = 0;
        blockTypeInfo[bt].numCols = 1;
        blockTypeInfo[bt].numRows = 1;
        // The single cell sits at the origin and faces every direction, so all four edge flags are
        // set for index 0.
        blockTypeInfo[bt].blocks[0] = new Utils.IntVector2(0, 0);
        blockTypeInfo[bt].topBlock[0] = true;
        blockTypeInfo[bt].bottomBlock[0] = true;
        blockTypeInfo[bt].leftBlock[0] = true;
        blockTypeInfo[bt].rightBlock[0] = true;
        // A unit square traced from the origin up, across and back down; MakeBlockActive assigns
        // this array to the PolygonCollider2D.
        blockTypeInfo[bt].colliderPoints = new Vector2[4];
        blockTypeInfo[bt].colliderPoints[0] = new Vector2(0, 0);
        blockTypeInfo[bt].colliderPoints[1] = new Vector2(0, 1);
        blockTypeInfo[bt].colliderPoints[2] = new Vector2(1, 1);
        blockTypeInfo[bt].colliderPoints[3] = new Vector2(1, 0);

        // The "D2" format zero-pads the type number, so type 0 loads "Meshes/PhysBlock_Type_00"
        // and type 9 loads "Meshes/PhysBlock_Type_09".
        var resRequest = Resources.LoadAsync("Meshes/PhysBlock_Type_" + bt.ToString("D" + 2));
        // The request is yielded so its asset has loaded before it is read on the next line.
        yield return resRequest;
        // The `as` cast leaves the entry null when the loaded asset is not a Mesh.
        ThePhysMeshes[bt] = resRequest.asset as Mesh;

        //2x1
        //---
        bt = 1;
        // Two cells side by side using indices 1 and 2; both face up and down, but only the left
        // one faces left and only the right one faces right.
        blockTypeInfo[bt].numCols = 2;
        blockTypeInfo[bt].numRows = 1;
        blockTypeInfo[bt].blocks[1] = new Utils.IntVector2(0, 0);
        blockTypeInfo[bt].blocks[2] = new Utils.IntVector2(1, 0);
        blockTypeInfo[bt].topBlock[1] = true;
        blockTypeInfo[bt].topBlock[2] = true;
        blockTypeInfo[bt].bottomBlock[1] = true;
        blockTypeInfo[bt].bottomBlock[2] = true;
        blockTypeInfo[bt].leftBlock[1] = true;
        blockTypeInfo[bt].rightBlock[2] = true;
        // Same winding as the 1x1 outline, stretched to two cells wide.
        blockTypeInfo[bt].colliderPoints = new Vector2[4];
        blockTypeInfo[bt].colliderPoints[0] = new Vector2(0, 0);
        blockTypeInfo[bt].colliderPoints[1] = new Vector2(0, 1);
        blockTypeInfo[bt].colliderPoints[2] = new Vector2(2, 1);
        blockTypeInfo[bt].colliderPoints[3] = new Vector2(2, 0);

        resRequest = Resources.LoadAsync("Meshes/PhysBlock_Type_" + bt.ToString("D" + 2));
        yield return resRequest;
        ThePhysMeshes[bt] = resRequest.asset as Mesh;

        //3x1
        //---
        bt = 2;
        // Three cells in a row using indices 3 to 5; the middle cell, index 4, faces only up and
        // down.
        blockTypeInfo[bt].numCols = 3;
        blockTypeInfo[bt].numRows = 1;
        blockTypeInfo[bt].blocks[3] = new Utils.IntVector2(0, 0);
        blockTypeInfo[bt].blocks[4] = new Utils.IntVector2(1, 0);
        blockTypeInfo[bt].blocks[5] = new Utils.IntVector2(2, 0);
        blockTypeInfo[bt].topBlock[3] = true;
        blockTypeInfo[bt].topBlock[4] = true;
        blockTypeInfo[bt].topBlock[5] = true;
        blockTypeInfo[bt].bottomBlock[3] = true;
        blockTypeInfo[bt].bottomBlock[4] = true;
        blockTypeInfo[bt].bottomBlock[5] = true;
        blockTypeInfo[bt].leftBlock[3] = true;
        blockTypeInfo[bt].rightBlock[5] = true;
        blockTypeInfo[bt].colliderPoints = new Vector2[4];
        blockTypeInfo[bt].colliderPoints[0] = new Vector2(0, 0);
        blockTypeInfo[bt].colliderPoints[1] = new Vector2(0, 1);
        blockTypeInfo[bt].colliderPoints[2] = new Vector2(3, 1);
        blockTypeInfo[bt].colliderPoints[3] = new Vector2(3, 0);

        resRequest = Resources.LoadAsync("Meshes/PhysBlock_Type_" + bt.ToString("D" + 2));
        yield return resRequest;
        ThePhysMeshes[bt] = resRequest.asset as Mesh;

        //2x2
        //---
        bt = 3;
        // Full 2x2 square using indices 6 to 9, listed top row (Y = 1) first and then bottom row,
        // with each cell flagged on its two outer edges.
        blockTypeInfo[bt].numCols = 2;
        blockTypeInfo[bt].numRows = 2;
        blockTypeInfo[bt].blocks[6] = new Utils.IntVector2(0, 1);
        blockTypeInfo[bt].blocks[7] = new Utils.IntVector2(1, 1);
        blockTypeInfo[bt].blocks[8] = new Utils.IntVector2(0, 0);
        blockTypeInfo[bt].blocks[9] = new Utils.IntVector2(1, 0);
        blockTypeInfo[bt].topBlock[6] = true;
        blockTypeInfo[bt].topBlock[7] = true;
        blockTypeInfo[bt].bottomBlock[8] = true;
        blockTypeInfo[bt].bottomBlock[9] = true;
        blockTypeInfo[bt].leftBlock[6] = true;
        blockTypeInfo[bt].leftBlock[8] = true;
        blockTypeInfo[bt].rightBlock[7] = true;
        blockTypeInfo[bt].rightBlock[9] = true;
        blockTypeInfo[bt].colliderPoints = new Vector2[4];
        blockTypeInfo[bt].colliderPoints[0] = new Vector2(0, 0);
        blockTypeInfo[bt].colliderPoints[1] = new Vector2(0, 2);
        blockTypeInfo[bt].colliderPoints[2] = new Vector2(2, 2);
        blockTypeInfo[bt].colliderPoints[3] = new Vector2(2, 0);

        resRequest = Resources.LoadAsync("Meshes/PhysBlock_Type_" + bt.ToString("D" + 2));
        yield return resRequest;
        ThePhysMeshes[bt] = resRequest.asset as Mesh;

        //2x2 - 1
        //-------
        bt = 4;
        // 2x2 with the top-right cell missing: index 12 at (1,0) is flagged as a top cell and
        // index 10 at (0,1) as a right cell because the cell beside each is empty.
        blockTypeInfo[bt].numCols = 2;
        blockTypeInfo[bt].numRows = 2;
        blockTypeInfo[bt].blocks[10] = new Utils.IntVector2(0, 1);
        blockTypeInfo[bt].blocks[11] = new Utils.IntVector2(0, 0);
        blockTypeInfo[bt].blocks[12] = new Utils.IntVector2(1, 0);
        blockTypeInfo[bt].topBlock[10] = true;
        blockTypeInfo[bt].topBlock[12] = true;
        blockTypeInfo[bt].bottomBlock[11] = true;
        blockTypeInfo[bt].bottomBlock[12] = true;
        blockTypeInfo[bt].leftBlock[10] = true;
        blockTypeInfo[bt].leftBlock[11] = true;
        blockTypeInfo[bt].rightBlock[10] = true;
        blockTypeInfo[bt].rightBlock[12] = true;
        // Six-point L outline: (0,0) up to (0,2), across to (1,2), down to (1,1), across to (2,1),
        // then down to (2,0).
        blockTypeInfo[bt].colliderPoints = new Vector2[6];
        blockTypeInfo[bt].colliderPoints[0] = new Vector2(0, 0);
        blockTypeInfo[bt].colliderPoints[1] = new Vector2(0, 2);
        blockTypeInfo[bt].colliderPoints[2] = new Vector2(1, 2);
        blockTypeInfo[bt].colliderPoints[3] = new Vector2(1, 1);
        blockTypeInfo[bt].colliderPoints[4] = new Vector2(2, 1);
        blockTypeInfo[bt].colliderPoints[5] = new Vector2(2, 0);

        resRequest = Resources.LoadAsync("Meshes/PhysBlock_Type_" + bt.ToString("D" + 2));
        yield return resRequest;
        ThePhysMeshes[bt] = resRequest.asset as Mesh;

        //2x2 - 2
        //-------
        bt = 5;
        // 2x2 with the bottom-right cell missing, so index 14 at (1,1) counts as a bottom cell as
        // well as a top and right cell.
        blockTypeInfo[bt].numCols = 2;
        blockTypeInfo[bt].numRows = 2;
        blockTypeInfo[bt].blocks[13] = new Utils.IntVector2(0, 1);
        blockTypeInfo[bt].blocks[14] = new Utils.IntVector2(1, 1);
        blockTypeInfo[bt].blocks[15] = new Utils.IntVector2(0, 0);
        blockTypeInfo[bt].topBlock[13] = true;
        blockTypeInfo[bt].topBlock[14] = true;
        blockTypeInfo[bt].bottomBlock[14] = true;
        blockTypeInfo[bt].bottomBlock[15] = true;
        blockTypeInfo[bt].leftBlock[13] = true;
        blockTypeInfo[bt].leftBlock[15] = true;
        blockTypeInfo[bt].rightBlock[14] = true;
        blockTypeInfo[bt].rightBlock[15] = true;
        blockTypeInfo[bt].colliderPoints = new Vector2[6];
        blockTypeInfo[bt].colliderPoints[0] = new Vector2(0, 0);
        blockTypeInfo[bt].colliderPoints[1] = new Vector2(0, 2);
        blockTypeInfo[bt].colliderPoints[2] = new Vector2(2, 2);
        blockTypeInfo[bt].colliderPoints[3] = new Vector2(2, 1);
        blockTypeInfo[bt].colliderPoints[4] = new Vector2(1, 1);
        blockTypeInfo[bt].colliderPoints[5] = new Vector2(1, 0);

        resRequest = Resources.LoadAsync("Meshes/PhysBlock_Type_" + bt.ToString("D" + 2));
        yield return resRequest;
        ThePhysMeshes[bt] = resRequest.asset as Mesh;

        //2x2 - 3
        //-------
        bt = 6;
        // 2x2 with the top-left cell missing, so index 17 at (0,0) is flagged both top and left,
        // and index 16 at (1,1) is flagged left.
        blockTypeInfo[bt].numCols = 2;
        blockTypeInfo[bt].numRows = 2;
        blockTypeInfo[bt].blocks[16] = new Utils.IntVector2(1, 1);
        blockTypeInfo[bt].blocks[17] = new Utils.IntVector2(0, 0);
        blockTypeInfo[bt].blocks[18] = new Utils.IntVector2(1, 0);
        blockTypeInfo[bt].topBlock[16] = true;
        blockTypeInfo[bt].topBlock[17] = true;
        blockTypeInfo[bt].bottomBlock[17] = true;
        blockTypeInfo[bt].bottomBlock[18] = true;
        blockTypeInfo[bt].leftBlock[16] = true;
        blockTypeInfo[bt].leftBlock[17] = true;
        blockTypeInfo[bt].rightBlock[16] = true;
        blockTypeInfo[bt].rightBlock[18] = true;
        blockTypeInfo[bt].colliderPoints = new Vector2[6];
        blockTypeInfo[bt].colliderPoints[0] = new Vector2(0, 0);
        blockTypeInfo[bt].colliderPoints[1] = new Vector2(0, 1);
        blockTypeInfo[bt].colliderPoints[2] = new Vector2(1, 1);
        blockTypeInfo[bt].colliderPoints[3] = new Vector2(1, 2);
        blockTypeInfo[bt].colliderPoints[4] = new Vector2(2, 2);
        blockTypeInfo[bt].colliderPoints[5] = new Vector2(2, 0);

        resRequest = Resources.LoadAsync("Meshes/PhysBlock_Type_" + bt.ToString("D" + 2));
        yield return resRequest;
        ThePhysMeshes[bt] = resRequest.asset as Mesh;

        //2x2 - 4
        //-------
        bt = 7;
        // 2x2 with the bottom-left cell missing, so index 19 at (0,1) counts as a bottom cell and
        // index 21 at (1,0) as a left cell.
        blockTypeInfo[bt].numCols = 2;
        blockTypeInfo[bt].numRows = 2;
        blockTypeInfo[bt].blocks[19] = new Utils.IntVector2(0, 1);
        blockTypeInfo[bt].blocks[20] = new Utils.IntVector2(1, 1);
        blockTypeInfo[bt].blocks[21] = new Utils.IntVector2(1, 0);
        blockTypeInfo[bt].topBlock[19] = true;
        blockTypeInfo[bt].topBlock[20] = true;
        blockTypeInfo[bt].bottomBlock[19] = true;
        blockTypeInfo[bt].bottomBlock[21] = true;
        blockTypeInfo[bt].leftBlock[19] = true;
        blockTypeInfo[bt].leftBlock[21] = true;
        blockTypeInfo[bt].rightBlock[20] = true;
        blockTypeInfo[bt].rightBlock[21] = true;
        blockTypeInfo[bt].colliderPoints = new Vector2[6];
        // This outline starts at (1,0), the corner of the missing cell, instead of the origin,
        // because (0,0) is not on the shape.
        blockTypeInfo[bt].colliderPoints[0] = new Vector2(1, 0);
        blockTypeInfo[bt].colliderPoints[1] = new Vector2(1, 1);
        blockTypeInfo[bt].colliderPoints[2] = new Vector2(0, 1);
        blockTypeInfo[bt].colliderPoints[3] = new Vector2(0, 2);
        blockTypeInfo[bt].colliderPoints[4] = new Vector2(2, 2);
        blockTypeInfo[bt].colliderPoints[5] = new Vector2(2, 0);

        resRequest = Resources.LoadAsync("Meshes/PhysBlock_Type_" + bt.ToString("D" + 2));
        yield return resRequest;
        ThePhysMeshes[bt] = resRequest.asset as Mesh;

        //-------------------------
        //ADDITIONAL ORIGINAL TYPES
        //-------------------------

        //1x2
        //---
        bt = 8;
        // Vertical pair using indices 22 (top) and 23 (bottom); both face left and right.
        blockTypeInfo[bt].numCols = 1;
        blockTypeInfo[bt].numRows = 2;
        blockTypeInfo[bt].blocks[22] = new Utils.IntVector2(0, 1);
        blockTypeInfo[bt].blocks[23] = new Utils.IntVector2(0, 0);
        blockTypeInfo[bt].topBlock[22] = true;
        blockTypeInfo[bt].bottomBlock[23] = true;
        blockTypeInfo[bt].leftBlock[22] = true;
        blockTypeInfo[bt].leftBlock[23] = true;
        blockTypeInfo[bt].rightBlock[22] = true;
        blockTypeInfo[bt].rightBlock[23] = true;
        blockTypeInfo[bt].colliderPoints = new Vector2[4];
        blockTypeInfo[bt].colliderPoints[0] = new Vector2(0, 0);
        blockTypeInfo[bt].colliderPoints[1] = new Vector2(0, 2);
        blockTypeInfo[bt].colliderPoints[2] = new Vector2(1, 2);
        blockTypeInfo[bt].colliderPoints[3] = new Vector2(1, 0);

        resRequest = Resources.LoadAsync("Meshes/PhysBlock_Type_" + bt.ToString("D" + 2));
        yield return resRequest;
        ThePhysMeshes[bt] = resRequest.asset as Mesh;

        //1x3
        //---
        bt = 9;
        // Vertical column of three using indices 24 to 26 from top to bottom; only the ends carry
        // top or bottom flags.
        blockTypeInfo[bt].numCols = 1;
        blockTypeInfo[bt].numRows = 3;
        blockTypeInfo[bt].blocks[24] = new Utils.IntVector2(0, 2);
        blockTypeInfo[bt].blocks[25] = new Utils.IntVector2(0, 1);
        blockTypeInfo[bt].blocks[26] = new Utils.IntVector2(0, 0);
        blockTypeInfo[bt].topBlock[24] = true;
        blockTypeInfo[bt].bottomBlock[26] = true;
        blockTypeInfo[bt].leftBlock[24] = true;
        blockTypeInfo[bt].leftBlock[25] = true;
        blockTypeInfo[bt].leftBlock[26] = true;
        blockTypeInfo[bt].rightBlock[24] = true;
        blockTypeInfo[bt].rightBlock[25] = true;
        blockTypeInfo[bt].rightBlock[26] = true;
        blockTypeInfo[bt].colliderPoints = new Vector2[4];
        blockTypeInfo[bt].colliderPoints[0] = new Vector2(0, 0);
        blockTypeInfo[bt].colliderPoints[1] = new Vector2(0, 3);
        blockTypeInfo[bt].colliderPoints[2] = new Vector2(1, 3);
        blockTypeInfo[bt].colliderPoints[3] = new Vector2(1,0);

        resRequest = Resources.LoadAsync("Meshes/PhysBlock_Type_" + bt.ToString("D" + 2));
        yield return resRequest;
        ThePhysMeshes[bt] = resRequest.asset as Mesh;

        //NOW WE HAVE A MESH AND RECT FOR EACH TYPE - GENERATE UNIQUE MESHES FOR EACH ATLAS
        //---------------------------------------------------------------------------------		

        blockInfos = new BlockInfo[10];

        // Four prefabs shared by all slots: the block body, its stop collider, the sprite
        // animation used for dust, and the shock-wave particle system.
        resRequest = Resources.LoadAsync("Prefabs/PhysBlock");
        yield return resRequest;
        var PhysBlockGO = resRequest.asset as GameObject;

        resRequest = Resources.LoadAsync("Prefabs/PhysBlockCol");
        yield return resRequest;
        var PhysBlockCol = resRequest.asset as GameObject;

        resRequest = Resources.LoadAsync("Prefabs/SpriteAnimation");
        yield return resRequest;
        var PhysBlockDustAmin = resRequest.asset as GameObject;

        resRequest = Resources.LoadAsync("Prefabs/Particles/Particle_PhysBlock_Stockwaves");
        yield return resRequest;
        var PhysBlockShockParticles = resRequest.asset as GameObject;

        // The pool is fixed at ten slots; MakeBlockActive searches only these indices for a free
        // one.
        for (i = 0; i < 10; i++)
        {
            //BLOCKS
            blockInfos[i] = new BlockInfo();
            // Each body is parented under this controller and stays inactive until MakeBlockActive
            // turns it on.
            blockInfos[i].blockGO = Instantiate(PhysBlockGO, gameObject.transform);
            blockInfos[i].blockGO.SetActive(false);
            blockInfos[i].blockGO.name = "PhysBlock_" + i;

            // The stop collider is a separate object whose EdgeCollider2D is positioned per move;
            // its PhysBlockStop gets this controller so it can call back into it.
            blockInfos[i].blockStopCollider = Instantiate(PhysBlockCol, gameObject.transform);
            blockInfos[i].blockStopCollider.SetActive(false);
            blockInfos[i].blockStopCollider.name = "PhysBlock_" + i + "_StopColl";
            blockInfos[i].blockStopCollider.GetComponent<PhysBlockStop>().BlockController = this;
            // Every body renders with the level's first sprite atlas material; the UVs of the
            // per-atlas meshes pick the sprite cells within it.
            blockInfos[i].blockGO.GetComponent<MeshRenderer>().material = Globals.LevelController.SpriteAtlas[0];
            blockInfos[i].blockGO.GetComponent<MeshFilter>().mesh.normals = null;
            //ANIMATED SMOKE TRAIL
            for (int d= 0; d < 3; d++)
            {
                // Three dust animators per slot, because BlockStopped indexes them by a segment's
                // X or Y offset, and no type has an offset beyond 2 (the 3x1 and 1x3 types reach
                // 2).
                blockInfos[i].blockDustAnim[d] = Instantiate(PhysBlockDustAmin, gameObject.transform).GetComponent<SpriteAnimator>();
                blockInfos[i].blockDustAnim[d].name = "PhysBlock_" + i + "_DustAnim_" + d;
                // Configured once here; BlockStopped only rotates, positions and starts these
                // animators.
                blockInfos[i].blockDustAnim[d].AnimationSet((int)SPRITE_SHEET_POINTERS.ANIM_MAGIC_PUFF, SPRITE_SHEET_POINTERS.ATLAS_GR_MAGIC, 0, 0.04f, 0, false, false, false, 1, false, 1, 1, 0f);
            }


            //ANIMATED SHOCK WAVES
            blockInfos[i].shockParticles = Instantiate(PhysBlockShockParticles, gameObject.transform);
            blockInfos[i].shockParticles.name = "PhysBlock_" + i + "_Shock";
            //DO AN ASSET LOAD YIELD IF THRESHOLD PASSED
            if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > 1f / 60f)
            {
                // Hands the rest of the frame back when more than about 16.7 ms have passed since
                // the last load yield; the timestamp lives on the LevelController so other loaders
                // share the same budget.
                yield return null;
                Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
            }


        }

        //NOW MAKE A UNIQUE MESH FOR EACH SPRITE IN THE ATLAS (FOR EACH BLOCK TYPE)
        int atlasNum;
        int startAtID;
        int atNum = 0;
        List<Vector2> uvList = new List<Vector2>();
        // One pass per atlas in the phys-block skin; startAtID is the atlas's first sprite id and
        // atNum its atlas number, used for the UV lookup.
        for (int a = 0; a < SpriteInfo.AtlasInfo[(int)SKINTYPE.PHYS_BLOCK].Count; a++)
        {
            startAtID = SpriteInfo.AtlasInfo[(int)SKINTYPE.PHYS_BLOCK][a][0].AtlasIndexStart;
            atNum = SpriteInfo.AtlasInfo[(int)SKINTYPE.PHYS_BLOCK][a][0].AtlasNum;
            // spNum runs across all block types within one atlas, so sprite ids follow the global
            // index order: type 0 gets startAtID + 0, type 1 gets +1 and +2, and type 9 gets +24
            // to +26.
            int spNum = 0;
            //DO FOR EACH BLOCK TYPE
            for (i = 0; i < blockTypeInfo.Length; i++)
            {
                // The list is rebuilt per type and ends with four UVs per used segment in index
                // order, so each loaded type mesh must lay out four vertices per segment in that
                // same order.
                uvList.Clear();

                for (int m = 0; m < uniqSprites; m++)
                {
                    if (blockTypeInfo[i].blocks[m] != PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
                    {
                        atlasNum = startAtID + spNum;

                        // Appends the four corner UVs of sprite atlasNum; see UvListAdd.
                        UvListAdd(ref uvList, atlasNum, atNum);

                        spNum++;
                    }
                }

                // Instantiate copies the loaded mesh so each atlas gets its own UVs without
                // altering the loaded asset; SetUVs needs the list length to equal the mesh's
                // vertex count.
                blockTypeInfo[i].meshes[a] = Instantiate(ThePhysMeshes[i]);
                blockTypeInfo[i].meshes[a].SetUVs(0, uvList);
                blockTypeInfo[i].meshes[a].normals = null;
            }
            //DO AN ASSET LOAD YIELD IF THRESHOLD PASSED
            if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > 1f / 60f)
            {
                // Same frame-budget yield as the pool loop, checked once per atlas.
                yield return null;
                Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
            }
        }



        // No blocks are moving after setup; MakeBlockActive increments this and BlockStopped
        // decrements it when a slot is released.
        PhysBlocksActive = 0;
    }

    /// <summary>
    /// Sets every per-atlas mesh reference of every type to null; MakeBlockActive assigns from
    /// these arrays, so they need to be rebuilt before blocks are activated again.
    /// </summary>
    public void ClrMeshReferences()
    {
        for (int i = 0; i < blockTypeInfo.Length; i++)
        {
            for (int j = 0; j < blockTypeInfo[i].meshes.Length; j++)
            {
                blockTypeInfo[i].meshes[j] = null;
            }
        }
    }

    /// <summary>
    /// Appends the four UV corners of one sprite in a grid atlas: bottom-left, top-left, top-right,
    /// bottom-right. The cell origin steps by sizeOfOneUnit per sprite and is moved in by
    /// borderSize, while the quad itself spans ATLAS_ONE_UV_UNIT.
    /// </summary>
    private void UvListAdd(ref List<Vector2> extList, int spriteID, int atlasID)
    {
        // Per-atlas UV sizes: the cell step used for positioning and the border offset added to
        // both coordinates.
        float sizeOfOneUnit = SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[atlasID];
        float borderSize = SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[atlasID];

        // The column comes from the fractional part of spriteID over the row width, scaled back by
        // that width; the row from its whole part on the next line. With a floating-point width of
        // 8, sprite 19 gives 19 / 8 = 2.375, so column 0.375 × 8 = 3 and row 2.
        float u = sizeOfOneUnit * (spriteID / SPRITES.ATLAS_SIZE_IN_SPRITES[atlasID] % 1f * SPRITES.ATLAS_SIZE_IN_SPRITES[atlasID]) + borderSize;
        float v = sizeOfOneUnit * ((int)(spriteID / SPRITES.ATLAS_SIZE_IN_SPRITES[atlasID])) + borderSize;

        extList.Add(new Vector2(u, v));
        extList.Add(new Vector2(u, v + SPRITES.ATLAS_ONE_UV_UNIT[atlasID]));
        extList.Add(new Vector2(u + SPRITES.ATLAS_ONE_UV_UNIT[atlasID], v + SPRITES.ATLAS_ONE_UV_UNIT[atlasID]));
        extList.Add(new Vector2(u + SPRITES.ATLAS_ONE_UV_UNIT[atlasID], v));

    }

    /// <summary>
    /// Claims a free pool slot and starts it moving. physType picks the shape, blockID picks the
    /// atlas mesh and is the colour compared with end markers, physID tags its grid cells, and
    /// moveStopPos with blockThatWillHitCollider place the stop edge. A value of -1 for
    /// blockThatWillHitCollider stops the block at once, and onlyShake shakes the block instead of
    /// marking the minimap.
    /// </summary>
    public void MakeBlockActive(int physType, int physID, int blockID, float blockBottomLeftX, float blockBottomLeftY, float moveStopPosX, float moveStopPosY, float delayTime, Utils.IntVector2 moveDir, bool push, int blockThatWillHitCollider, bool onlyShake)
    {
        // Counted before a slot is chosen; ReallyPuzzleReset waits for this to return to zero,
        // which happens as BlockStopped releases each slot.
        PhysBlocksActive++;
        int blockToUse = -1;
        //GET AVAIL BLOCK
        for (int i = 0; i < 10; i++)
        {
            // Takes the first slot not in use; at most ten blocks can be active at the same time.
            if (!blockInfos[i].used)
            {
                blockInfos[i].used = true;
                blockToUse = i;
                break;
            }
        }

        //SET TYPE and POSITION
        blockInfos[blockToUse].blockGO.GetComponent<PhysBlock>().BlockToUse = blockToUse;
        // The mesh for this type built against atlas blockID in Init, so blockID must be below the
        // number of phys-block atlases.
        blockInfos[blockToUse].blockGO.GetComponent<MeshFilter>().mesh = blockTypeInfo[physType].meshes[blockID];
        // The collider uses the type's outline in local cell units, so the transform position
        // below is the block's bottom-left corner.
        blockInfos[blockToUse].blockGO.GetComponent<PolygonCollider2D>().points = blockTypeInfo[physType].colliderPoints;
        blockInfos[blockToUse].blockGO.transform.position = new Vector2(blockBottomLeftX, blockBottomLeftY);
        blockInfos[blockToUse].physType = physType;
        blockInfos[blockToUse].physID = physID;
        blockInfos[blockToUse].blockID = blockID;
        // A non-zero delay keeps the block frozen; Update counts it down and unfreezes vertical
        // motion when it runs out.
        blockInfos[blockToUse].delayLeft = delayTime;
        blockInfos[blockToUse].moveStopPosX = moveStopPosX;
        blockInfos[blockToUse].moveStopPosY = moveStopPosY;
        // Segment index into the type's arrays whose cell meets the stop edge; also used to
        // measure the vertical travel below.
        blockInfos[blockToUse].blockThatWillHitCollider = blockThatWillHitCollider;
        blockInfos[blockToUse].blockStopCollider.GetComponent<PhysBlockStop>().blockToUse = blockToUse;
        // Cleared for each new move; BlockStopped sets it when a magnetised path ends without
        // support.
        blockInfos[blockToUse].FallAfterStop = false;
        // The player's PhysMover is parented to the block so it travels with it; BlockStopped
        // moves it back under the level.
        if (Globals.PlayerController.PhysMover.activeInHierarchy)
        {
            Globals.PlayerController.PhysMover.transform.parent = blockInfos[blockToUse].blockGO.transform;
        }

        //FREEZE/THAW BLOCK UNTIL START TIME REACHED
        if (delayTime == 0)
        {
            // With no delay only X and rotation are locked, leaving the body free to move
            // vertically.
            blockInfos[blockToUse].blockGO.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        }
        else
        {
            // Fully frozen until the delay runs out in Update; the component is enabled so that
            // Update runs.
            blockInfos[blockToUse].blockGO.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition | RigidbodyConstraints2D.FreezeRotation;
            //THE PUZZLE UPDATE IS OFF WHEN WE ARE IDLE IN THE LEVELS DUE TO DEFAULT OPTIMIZATION - PUT IT ON
            enabled = true;
        }
        //GET MOVEMENT DIRECTION
        blockInfos[blockToUse].moveDir = moveDir;
        // Horizontal moves keep this one-cell distance; vertical moves replace it below.
        blockInfos[blockToUse].moveDist = 1;
        // With a hit segment given, the body gets physics settings and a stop edge; with -1 this
        // is skipped and BlockStopped runs immediately after the block is placed.
        if (blockThatWillHitCollider != -1)
        {
            //GET MASS SO PHYS IS FASTER FOR FALLING BLOCKS/ SLOWER FOR RISING BLOCKS
            SetMassDrag(blockToUse, moveDir);

            // Vertical move: the stop edge is a horizontal line at moveStopPosY spanning 0.1 to
            // 0.9 of the cell at moveStopPosX.
            if (moveDir.Y != 0)
            {
                //GET STOP TO MAKE IT DISAPPEAR
                blockInfos[blockToUse].blockStopCollider.GetComponent<EdgeCollider2D>().points = new Vector2[] { new Vector2(moveStopPosX + (0.1f), moveStopPosY),
                                                                                                                 new Vector2(moveStopPosX + (1 - 0.1f), moveStopPosY)};
                // Distance in whole cells between the hit segment's current row and the stop line;
                // a block at y = 10 whose hit segment has Y offset 0 and a stop at y = 4 gets
                // moveDist 6.
                blockInfos[blockToUse].moveDist = (int)Math.Round(Mathf.Abs(moveStopPosY - (blockInfos[blockToUse].blockGO.transform.position.y + blockTypeInfo[physType].blocks[blockThatWillHitCollider].Y)));

            }
            else
            {
                // A shake-only request makes no drag sound; otherwise push and pull play different
                // sounds.
                if (!onlyShake)
                {
                    //PLAY SOUND IF WE WILL ACTUALLY MOVE - HOPEFULLY CONTINUOUS MOVEMENT NOT PLAYING AGAIN...
                    if (push)
                    {
                        Globals.SoundController.PlaySound((int)GAME_SOUND_INDEXER.PUSH_1);
                    }
                    else
                    {
                        Globals.SoundController.PlaySound((int)GAME_SOUND_INDEXER.THUD_1);
                    }
                }

                //GET LEFT/RIGHT PUSH (WHEN BLOCK 1 UNIT HIGH)
                blockInfos[blockToUse].blockGO.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
                // The stop edge goes one unit left of moveStopPosX for leftward moves and two
                // units right of it otherwise: with moveStopPosX 5, that is x = 4 moving left and
                // x = 7 moving right.
                int newSX;
                if (moveDir.X < 0)
                {
                    newSX = -1;
                }
                else
                {
                    newSX = 2;
                }
                // Horizontal stop positions are kept on the block's own bottom row, so
                // moveStopPosY becomes the starting Y.
                blockInfos[blockToUse].moveStopPosX = moveStopPosX + newSX;
                blockInfos[blockToUse].moveStopPosY = blockBottomLeftY;

                //GET STOP TO MAKE IT DISAPPEAR
                blockInfos[blockToUse].blockStopCollider.GetComponent<EdgeCollider2D>().points = new Vector2[] {new Vector2(moveStopPosX + newSX, blockBottomLeftY + (0.1f)),
                                                                                                                 new Vector2(moveStopPosX + newSX, blockBottomLeftY + (1 - 0.1f))};

            }
            // Only blocks given a hit segment get an active stop edge; its PhysBlockStop component
            // is the only collider meant to halt them, since collisions with other blocks are
            // ignored below.
            blockInfos[blockToUse].blockStopCollider.SetActive(true);

        }

        //RESET POSITION TO FORCE MIN MAX BLOCK DETECT
        blockInfos[blockToUse].lastPos.Reset();
        blockInfos[blockToUse].movedDistSoFar.Reset();
        //SET INITIAL POSITION REF IN BLOCK ARRAY
        UpdateBlockPosInArray(blockToUse, blockInfos[blockToUse].blockGO.transform.position, false, false);
        //IT WILL LOAD MAT AND THEN SETUP ANIM
        blockInfos[blockToUse].blockGO.GetComponent<PhysBlock>().SetType(blockInfos[blockToUse].moveDir, push, physID);

        //MAKE VISIBLE
        blockInfos[blockToUse].blockGO.SetActive(true);

        //IGNORE COLLISIONS BETWEEN BLOCKS AND BLOCK/BLOCK STOP COLLIDERS
        for (int i = 0; i < 10; i++)
        {
            // For each other active block, six IgnoreCollision calls cover both bodies and both
            // stop edges in each order, so moving blocks pass through one another and only respond
            // to their own stop edge.
            if (blockInfos[i].used && i != blockToUse)
            {
                Physics2D.IgnoreCollision(blockInfos[blockToUse].blockGO.GetComponent<PolygonCollider2D>(), blockInfos[i].blockGO.GetComponent<PolygonCollider2D>());
                Physics2D.IgnoreCollision(blockInfos[i].blockGO.GetComponent<PolygonCollider2D>(), blockInfos[blockToUse].blockGO.GetComponent<PolygonCollider2D>());
                Physics2D.IgnoreCollision(blockInfos[blockToUse].blockStopCollider.GetComponent<EdgeCollider2D>(), blockInfos[i].blockGO.GetComponent<PolygonCollider2D>());
                Physics2D.IgnoreCollision(blockInfos[i].blockGO.GetComponent<PolygonCollider2D>(), blockInfos[blockToUse].blockStopCollider.GetComponent<EdgeCollider2D>());
                Physics2D.IgnoreCollision(blockInfos[i].blockStopCollider.GetComponent<EdgeCollider2D>(), blockInfos[blockToUse].blockGO.GetComponent<PolygonCollider2D>());
                Physics2D.IgnoreCollision(blockInfos[blockToUse].blockGO.GetComponent<PolygonCollider2D>(), blockInfos[i].blockStopCollider.GetComponent<EdgeCollider2D>());
            }

        }


        // A block with no hit segment is resolved in place straight away, which writes it back
        // into the terrain unless a magnetised path sends it on.
        if (blockThatWillHitCollider == -1)
        {
            BlockStopped(blockToUse);
        }
        if (onlyShake)
        {
            // Shake-only requests skip the minimap marking in the else branch.
            blockInfos[blockToUse].blockGO.GetComponent<PhysBlock>().ShakeBlock();
        }
        else
        {
            //FOR EVERY ACTIVE BLOCK SEGMENT SET AS PHYS ON MINIMAP...
            for (int i = 0; i < blockTypeInfo[physType].blocks.Length; i++)
            {
                // Every used segment's cell, taken from the truncated body position plus its
                // offset, is marked on the minimap; BlockStopped clears the same cells when the
                // block is transferred.
                if (blockTypeInfo[physType].blocks[i] != PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
                {
                    int bX = (int)blockInfos[blockToUse].blockGO.transform.position.x + blockTypeInfo[physType].blocks[i].X;
                    int bY = (int)blockInfos[blockToUse].blockGO.transform.position.y + blockTypeInfo[physType].blocks[i].Y;
                    Globals.Blocks.SetPhysBlockMiniMap(bX, bY, true);
                }
            }

        }
    }

    /// <summary>
    /// Replaced with ten slots in Init; the initial empty array means the pool loops do nothing
    /// before Init runs.
    /// </summary>
    [SerializeField] private BlockInfo[] blockInfos = new BlockInfo[0];

    /// <summary>
    /// Falling blocks get mass 1000 and no linear drag, so gravity is not damped; rising and
    /// horizontal moves get mass 100 with drag 10, which slows them.
    /// </summary>
    private void SetMassDrag(int blockToUse, Utils.IntVector2 mDir)
    {
        if (mDir.Y != 0)
        {
            if (mDir.Y > 0)
            {
                blockInfos[blockToUse].blockGO.GetComponent<Rigidbody2D>().mass = 100;
                blockInfos[blockToUse].blockGO.GetComponent<Rigidbody2D>().drag = 10;
            }
            else
            {
                blockInfos[blockToUse].blockGO.GetComponent<Rigidbody2D>().mass = 1000;
                blockInfos[blockToUse].blockGO.GetComponent<Rigidbody2D>().drag = 0;
            }
        }
        else
        {
            blockInfos[blockToUse].blockGO.GetComponent<Rigidbody2D>().mass = 100;
            blockInfos[blockToUse].blockGO.GetComponent<Rigidbody2D>().drag = 10;
        }

    }

    /// <summary>
    /// Keeps Globals.Blocks in step with a moving block: when the block enters a new cell, or when
    /// blockStopped forces it, the cells at lastPos are cleared, the cells at the new position are
    /// marked, vacated neighbour cells are checked for dislodges, and every other moving block's
    /// stop distance and stop edge are recomputed. lastPos.X of -1 marks the first placement after
    /// a reset, which updates colliders at the new position and clears nothing.
    /// </summary>
    public void UpdateBlockPosInArray(int blockToUse, Vector2 currentBlockPos, bool blockStopped, bool stoppedButMovingAgain)
    {

        int bt = blockInfos[blockToUse].physType;
        int numBlocksInBlock = blockTypeInfo[bt].blocks.Length;

        //POSITION DOESN'T UPDATE UNTIL MIDWAY THROUGH CONSOLIDATING IN A FRAME
        //SO USE A PREDICTED POSITION
        int newX = (int)Math.Round(currentBlockPos.x, 4);
        int newY = (int)Math.Round(currentBlockPos.y, 4);
        if (blockInfos[blockToUse].moveDir.X == 0)
        {
            newX = Mathf.RoundToInt(currentBlockPos.x);
        }
        if (blockInfos[blockToUse].moveDir.Y == 0)
        {
            newY = Mathf.RoundToInt(currentBlockPos.y);
        }

        // blocksToCheck holds the vacated cells found during this call only.
        blocksToCheckIdx = 0;

        // While still moving, rising and rightward moves count the cell the leading edge is
        // entering: a rising block at y = 7.6 gives newY 8. Falling and leftward moves already get
        // the leading cell from truncation.
        if (!blockStopped)
        {
            if (blockInfos[blockToUse].moveDir.Y > 0)
            {
                newY++;
            }
            if (blockInfos[blockToUse].moveDir.X > 0)
            {
                newX++;
            }
        }


        // Work is done only when the cell position changes, or when a stopped block is forced to
        // refresh.
        if ((newX != blockInfos[blockToUse].lastPos.X || newY != blockInfos[blockToUse].lastPos.Y) || blockStopped)
        {
            //TERRAIN COLLIDER UPDATE INVOLVES STOPING ALL COLLIDRES FOR EVERY BLOCK SO HAVE TO DO BIG BLOCK INITALLY
            if (blockInfos[blockToUse].lastPos.X == -1)
            {
                // On first placement colliders are rebuilt over the block's full footprint at the
                // new position; afterwards over its footprint at the previous position.
                Globals.Blocks.UpdateColliders(newX, newY, blockTypeInfo[bt].numCols, blockTypeInfo[bt].numRows);
            }
            if (blockInfos[blockToUse].lastPos.X != -1)
            {
                Globals.Blocks.UpdateColliders(blockInfos[blockToUse].lastPos.X, blockInfos[blockToUse].lastPos.Y, blockTypeInfo[bt].numCols, blockTypeInfo[bt].numRows);
            }
            //--------------------
            //SET NON-PHYS SPRITES
            //--------------------
            if (blockInfos[blockToUse].lastPos.X != -1)
            {
                //FOR ALL BLOCKS
                for (int i = 0; i < numBlocksInBlock; i++)
                {
                    // Clears each used segment's previous cell, plus the neighbour just behind it
                    // on the trailing edge, which stays marked while moving (see the re-marking
                    // loop). Each cleared neighbour is queued for a dislodge check.
                    if (blockTypeInfo[bt].blocks[i] != PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
                    {
                        //GET NEW ARRAY POS
                        int bx = blockTypeInfo[bt].blocks[i].X + blockInfos[blockToUse].lastPos.X;
                        int by = blockTypeInfo[bt].blocks[i].Y + blockInfos[blockToUse].lastPos.Y;

                        Globals.Blocks.SetMovingPhysBlock(bx, by, blockInfos[blockToUse].physID, false);

                        if (blockInfos[blockToUse].moveDir.Y == -1 && blockTypeInfo[bt].topBlock[i])
                        {
                            Globals.Blocks.SetMovingPhysBlock(bx, by + 1, blockInfos[blockToUse].physID, false);
                            // At most one entry per trailing-edge segment is queued; the longest
                            // trailing edge among the ten types has three segments (3x1 moving
                            // vertically, 1x3 moving sideways), matching the array's three slots.
                            blocksToCheck[blocksToCheckIdx] = new Utils.IntVector2(bx, by + 1);
                            blocksToCheckIdx++;
                        }
                        if (blockInfos[blockToUse].moveDir.Y == 1 && blockTypeInfo[bt].bottomBlock[i])
                        {
                            Globals.Blocks.SetMovingPhysBlock(bx, by - 1, blockInfos[blockToUse].physID, false);
                            blocksToCheck[blocksToCheckIdx] = new Utils.IntVector2(bx, by - 1);
                            blocksToCheckIdx++;
                        }
                        if (blockInfos[blockToUse].moveDir.X == -1 && blockTypeInfo[bt].rightBlock[i])
                        {
                            Globals.Blocks.SetMovingPhysBlock(bx + 1, by, blockInfos[blockToUse].physID, false);
                            blocksToCheck[blocksToCheckIdx] = new Utils.IntVector2(bx + 1, by);
                            blocksToCheckIdx++;
                        }
                        if (blockInfos[blockToUse].moveDir.X == 1 && blockTypeInfo[bt].leftBlock[i])
                        {
                            Globals.Blocks.SetMovingPhysBlock(bx - 1, by, blockInfos[blockToUse].physID, false);
                            blocksToCheck[blocksToCheckIdx] = new Utils.IntVector2(bx - 1, by);
                            blocksToCheckIdx++;
                        }
                    }
                }
            }
            //TURNING AROUND WHILE MOVING - SHOW NEW, LESS, SPRITE
            if (!blockStopped || blockStopped & stoppedButMovingAgain)
            {
                // While moving, each trailing segment also keeps the cell one step behind it
                // marked; when a stopped block is re-marked before moving again, subAmt is 0 so
                // only its own cell is marked. A falling 1x1 at newY 7 marks rows 7 and 8.
                int subAmt = 1;
                if ((blockStopped & stoppedButMovingAgain))
                {
                    subAmt = 0;
                }

                for (int i = 0; i < numBlocksInBlock; i++)
                {
                    if (blockTypeInfo[bt].blocks[i] != PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
                    {
                        //GET NEW ARRAY POS
                        int bx = blockTypeInfo[bt].blocks[i].X + newX;
                        int by = blockTypeInfo[bt].blocks[i].Y + newY;

                        Globals.Blocks.SetMovingPhysBlock(bx, by, blockInfos[blockToUse].physID, true);

                        // Falling and leftward trailing cells are marked only after the first
                        // placement; rising and rightward ones, whose newY or newX was already
                        // advanced, are marked on every call.
                        if (blockInfos[blockToUse].lastPos.X != -1 && blockInfos[blockToUse].moveDir.Y == -1 && blockTypeInfo[bt].topBlock[i])
                        {
                            Globals.Blocks.SetMovingPhysBlock(bx, by + subAmt, blockInfos[blockToUse].physID, true);
                        }
                        if (blockInfos[blockToUse].moveDir.Y == 1 && blockTypeInfo[bt].bottomBlock[i])
                        {
                            Globals.Blocks.SetMovingPhysBlock(bx, by - subAmt, blockInfos[blockToUse].physID, true);
                        }
                        if (blockInfos[blockToUse].lastPos.X != -1 && blockInfos[blockToUse].moveDir.X == -1 && blockTypeInfo[bt].rightBlock[i])
                        {
                            Globals.Blocks.SetMovingPhysBlock(bx + subAmt, by, blockInfos[blockToUse].physID, true);
                        }
                        if (blockInfos[blockToUse].moveDir.X == 1 && blockTypeInfo[bt].leftBlock[i])
                        {
                            Globals.Blocks.SetMovingPhysBlock(bx - subAmt, by, blockInfos[blockToUse].physID, true);
                        }
                    }
                }
            }

            //DETECT FALLING/RISING COLLIDED WITH PLAYER
            if (blockInfos[blockToUse].lastPos.X == -1)
            {
                // First placement starts the moved-distance count at zero and skips the dislodge
                // and re-targeting work.
                blockInfos[blockToUse].movedDistSoFar = new Utils.IntVector2(0, 0);
            }
            else
            {
                bool doPuzzleReset = false;
                //IF WE COLLIDE WITH PLAYER THEN ON THE STOP MIGHT BE A DIFFERENT TIME THIS CALL
                for (int i = 0; i < blocksToCheckIdx; i++)
                {
                    // Vertical moves pass the block's travel distance to the dislodge check;
                    // horizontal moves pass 99999.
                    int dist = blockInfos[blockToUse].moveDist;
                    if (blockInfos[blockToUse].moveDir.X != 0)
                    {
                        dist = 99999;
                    }
                    // If a vacated cell dislodges something, the player's block mover is stopped
                    // and the terrain mesh is rebuilt after the loop.
                    if (Globals.Blocks.ChkPhysBlockDislodge(blocksToCheck[i].X, blocksToCheck[i].Y, dist))
                    {
                        doPuzzleReset = true;
                        Globals.PlayerController.StopPhysBlockMover();
                    }
                }
                // Every other active block's stop distance is recomputed, because this block's
                // move has changed which grid cells are occupied.
                for (int i = 0; i < 10; i++)
                {
                    if (i != blockToUse)
                    {
                        if (blockInfos[i].used)
                        {
                            //WHEN RISING/FALLING ROUND TO FORCE BLOCKS BETWEEN ARRAY SPACES TO HIT PROPERLY
                            if (blockInfos[i].moveDir.Y == -1 || blockInfos[i].moveDir.Y == 1)
                            {
                                // Vertically moving blocks are snapped to a whole X before their
                                // column is scanned.
                                blockInfos[i].blockGO.transform.position = new Vector2(Mathf.RoundToInt(blockInfos[i].blockGO.transform.position.x), blockInfos[i].blockGO.transform.position.y);
                            }

                            //FIND NEW DIST TO STOP
                            int nd = 99999;
                            // nd keeps the shortest clear run found over the other block's leading
                            // segments and ndSeg the segment that produced it; ndSeg stays -1 when
                            // that block moves horizontally.
                            int ndSeg = -1;
                            int bti = blockInfos[i].physType;
                            // The loop bound comes from this block's type, which works for the
                            // other block because every type's arrays share the uniqSprites
                            // length.
                            for (int m = 0; m < numBlocksInBlock; m++)
                            {
                                if (blockTypeInfo[bti].blocks[m] != PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
                                {
                                    // Falling: counts cells downward from the segment's own row
                                    // until a visible cell or another block's moving cell. If row
                                    // 5 is the first blocked one below a segment at y = 9, rows 9
                                    // to 6 are counted, giving 4.
                                    if (blockInfos[i].moveDir.Y == -1 && blockTypeInfo[bti].bottomBlock[m])
                                    {
                                        int nd2 = 0;
                                        int bx = (int)blockInfos[i].blockGO.transform.position.x + blockTypeInfo[bti].blocks[m].X;
                                        int by = (int)blockInfos[i].blockGO.transform.position.y + blockTypeInfo[bti].blocks[m].Y;
                                        for (int d = by; d >= 0; d--)
                                        {
                                            if (Globals.Blocks.IsVisible(bx, d) || Globals.Blocks.IsPhysMoving(bx, d, blockInfos[i].physID))
                                            {
                                                break;
                                            }
                                            nd2++;
                                        }
                                        //KEEP THE MIN ONE TO ANY BLOCK SEGMENT
                                        if (nd2 < nd)
                                        {
                                            nd = nd2;
                                            ndSeg = m;
                                        }
                                    }
                                    // Rising: counts upward to the level height, also stopping at
                                    // the first cell whose magnetised-path colours match neither
                                    // colour of the segment's starting cell.
                                    if (blockInfos[i].moveDir.Y == 1 && blockTypeInfo[bti].topBlock[m])
                                    {
                                        int nd2 = 0;
                                        int bx = (int)blockInfos[i].blockGO.transform.position.x + blockTypeInfo[bti].blocks[m].X;
                                        int by = (int)blockInfos[i].blockGO.transform.position.y + blockTypeInfo[bti].blocks[m].Y;

                                        // The path byte holds two colours, one in the upper four
                                        // bits and one in the lower four; a cell matching either
                                        // one lets the scan continue.
                                        int thisColor = (Globals.Blocks.GetMagnetizedPath(bx, by, blockInfos[i].blockID) & 240) >> 4;
                                        int thisColor2 = Globals.Blocks.GetMagnetizedPath(bx, by, blockInfos[i].blockID) & 15;

                                        for (int d = by; d <= Globals.LevelController.CurrInfo.levelSizeHeight; d++)
                                        {
                                            if (Globals.Blocks.IsVisible(bx, d) || Globals.Blocks.IsPhysMoving(bx, d, blockInfos[i].physID))
                                            {
                                                break;
                                            }
                                            nd2++;

                                            int thatColor = (Globals.Blocks.GetMagnetizedPath(bx, d, blockInfos[i].blockID) & 240) >> 4;
                                            int thatColor2 = Globals.Blocks.GetMagnetizedPath(bx, d, blockInfos[i].blockID) & 15;

                                            bool stopped = false;
                                            //CAN TRAVEL THROUGH BLOCKS FOR LIQUID ONLY
                                            if ((thisColor == thatColor) || (thisColor2 == thatColor2))
                                            {
                                                stopped = true;
                                            }
                                            if (!stopped)
                                            {
                                                break;
                                            }
                                        }
                                        //KEEP THE MIN ONE TO ANY BLOCK SEGMENT
                                        if (nd2 < nd)
                                        {
                                            nd = nd2;
                                            ndSeg = m;
                                        }
                                    }
                                }
                            }
                            // The falling count includes the segment's own row, so it is reduced
                            // by one: the count of 4 above becomes 3, putting the stop edge at y =
                            // 9 − 3 = 6, on top of row 5.
                            if (ndSeg != -1)
                            {
                                if (blockInfos[i].moveDir.Y == -1)
                                {
                                    nd--;
                                }

                                blockInfos[i].moveDist = nd;

                                if (blockInfos[i].moveDir.Y == 1)
                                {
                                    // Negated so the shared stop-edge formula subtracts a negative
                                    // distance: a rising segment at y = 9 with a count of 5 gets
                                    // its edge at y = 14.
                                    nd *= -1;
                                }

                                // A horizontal edge under or over the closest segment's column,
                                // inset 0.1 at each side.
                                blockInfos[i].blockStopCollider.GetComponent<EdgeCollider2D>().points = new Vector2[] {new Vector2((int)blockInfos[i].blockGO.transform.position.x+blockTypeInfo[bti].blocks[ndSeg].X + (0.1f), (int)blockInfos[i].blockGO.transform.position.y+blockTypeInfo[bti].blocks[ndSeg].Y - nd),
                                                                                                                      new Vector2((int)blockInfos[i].blockGO.transform.position.x+blockTypeInfo[bti].blocks[ndSeg].X + (1 - 0.1f), (int)blockInfos[i].blockGO.transform.position.y+blockTypeInfo[bti].blocks[ndSeg].Y - nd)};
                            }
                        }
                    }
                }
                if (doPuzzleReset)
                {
                    Globals.Blocks.UpdateMesh();
                }
            }
            //BASE CURRENT POS ON THE ARRAY INDEX OF THE BLOCK FOR NEXT CHECK
            blockInfos[blockToUse].movedDistSoFar += blockInfos[blockToUse].moveDir;
            // The new cell becomes lastPos for the next comparison, and movedDistSoFar advances
            // one step in the move direction.
            blockInfos[blockToUse].lastPos = new Utils.IntVector2(newX, newY);
        }


    }

    /// <summary>
    /// Returns true when any bottom segment has liquid in the cell half a unit below its bottom
    /// edge, and when doSlpash is true starts a splash for each such segment. A block at y = 6.0
    /// probes 5.5, truncated to row 5; at y = 6.6 it probes 6.1, its own row.
    /// </summary>
    public bool ChkBlockInLiquid(int blockToUse, bool doSlpash)
    {
        bool retVal = false;

        int bt = blockInfos[blockToUse].physType;
        int numBlocksInBlock = blockTypeInfo[bt].blocks.Length;

        for (int i = 0; i < numBlocksInBlock; i++)
        {
            if (blockTypeInfo[bt].blocks[i] != PHYS_BLOCKS.PHYS_BLOCK_NOT_USED && blockTypeInfo[bt].bottomBlock[i])
            {
                int bx = (int)blockInfos[blockToUse].blockGO.transform.position.x + blockTypeInfo[bt].blocks[i].X;
                int by = (int)(blockInfos[blockToUse].blockGO.transform.position.y + blockTypeInfo[bt].blocks[i].Y - 0.5f);
                if (Globals.Blocks.IsLiquid(bx, by))
                {
                    retVal = true;
                    if (doSlpash)
                    {
                        //PASS POINT OF INTEREST ON THE BOTTOM OF THE BLOCK SEGMENT
                        Globals.Blocks.LiquidSplash(bx, by, new Vector2(blockInfos[blockToUse].blockGO.transform.position.x + blockTypeInfo[bt].blocks[i].X + 0.5f, 
                                                                        blockInfos[blockToUse].blockGO.transform.position.y + blockTypeInfo[bt].blocks[i].Y - 0.5f));
                    }

                }
            }

        }

        return retVal;

    }
    /// <summary>
    /// Resolves a block that has reached its stop: snaps it to the grid, plays dust and crack
    /// effects, checks dislodges, then either sends it along a magnetised path and keeps the slot,
    /// or writes its segments into the terrain, frees the slot and checks the group's end markers.
    /// Returns false when the block keeps moving, and also when a sideways stop dislodges the cell
    /// below, although the block has already been written back and released by then.
    /// </summary>
    public bool BlockStopped(int blockToUse)
    {
        bool didDustEffect = false;
        bool doCrack = false;
        bool doPuzzleReset = false;
        bool doTransfer = true;
        int doPuzzleResetSound = -1;


        int bt = blockInfos[blockToUse].physType;
        int numBlocksInBlock = blockTypeInfo[bt].blocks.Length;
        //ENSURE FLOATING HUGE NUMBERS ARE MADE INTO INTS FOR POSITION
        int bx = (int)Mathf.RoundToInt(blockInfos[blockToUse].blockGO.transform.position.x);
        int by = (int)Mathf.RoundToInt(blockInfos[blockToUse].blockGO.transform.position.y);
        blockInfos[blockToUse].blockGO.transform.position = new Vector2(bx, by);

        // Combined magnet value for the block: 0 means none, a repel value replaces whatever was
        // held, and only the first attract value is kept.
        byte magneticPath = 0;
        //CHECK ONLY ACTUALL HITTING SEGMENTS - KEEP THE FIRST MAG PATH AS EITHER MAGNET OR REPEL - IF MAGNET CHECK MORE
        for (int i = 0; i < numBlocksInBlock; i++)
        {
            if (blockTypeInfo[bt].blocks[i] != PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
            {
                byte BlockMagneticPath = Globals.Blocks.GetMagnetizedPath((bx + blockTypeInfo[bt].blocks[i].X), (by + blockTypeInfo[bt].blocks[i].Y), blockInfos[blockToUse].blockID);
                // A path value of 0xFF is skipped as no path for this cell.
                if (BlockMagneticPath != 0xFF)
                {
                    if ((BlockMagneticPath & (PHYS_BLOCKS.MAG_PATH.REPEL.ANYSET)) != 0)
                    {
                        //A REPEL TYPE ALWAYS WINS
                        magneticPath = BlockMagneticPath;
                    }
                    else
                    {
                        if (magneticPath == 0)
                        {
                            //FIRST ATTRACT TYPE FOUND
                            magneticPath = BlockMagneticPath;

                            // A cell that attracts both sideways and up is cut to one direction,
                            // perpendicular to how the block arrived: a vertical arrival keeps the
                            // sideways pull, a horizontal arrival keeps the pull up.
                            if (Utils.IsBitSet(BlockMagneticPath, PHYS_BLOCKS.MAG_PATH.ATTRACT.LEFT) && Utils.IsBitSet(BlockMagneticPath, PHYS_BLOCKS.MAG_PATH.ATTRACT.UP))
                            {
                                //GET ONLY ONE IF 2 PULLS
                                if (blockInfos[blockToUse].moveDir.Y != 0)
                                {
                                    magneticPath = PHYS_BLOCKS.MAG_PATH.ONE_BIT_SET.LEFT;
                                }
                                else
                                {
                                    magneticPath = PHYS_BLOCKS.MAG_PATH.ONE_BIT_SET.UP;
                                }
                            }
                            if (Utils.IsBitSet(BlockMagneticPath, PHYS_BLOCKS.MAG_PATH.ATTRACT.RIGHT) && Utils.IsBitSet(BlockMagneticPath, PHYS_BLOCKS.MAG_PATH.ATTRACT.UP))
                            {
                                //GET ONLY ONE IF 2 PULLS
                                if (blockInfos[blockToUse].moveDir.Y != 0)
                                {
                                    magneticPath = PHYS_BLOCKS.MAG_PATH.ONE_BIT_SET.RIGHT;
                                }
                                else
                                {
                                    magneticPath = PHYS_BLOCKS.MAG_PATH.ONE_BIT_SET.UP;
                                }
                            }
                        }
                    }
                }

                // Dust is shown only where the leading edge meets visible terrain: below bottom
                // segments when falling, above top segments when rising, beside left or right
                // segments when moving sideways.
                if (blockInfos[blockToUse].moveDir.Y != 0)
                {
                    if (blockInfos[blockToUse].moveDir.Y == -1)
                    {
                        //CYCLE IN THE PATH INSTEAD OF THE BOTTOM
                        if (blockTypeInfo[bt].bottomBlock[i])
                        {
                            if (Globals.Blocks.IsVisible(bx + blockTypeInfo[bt].blocks[i].X, by + blockTypeInfo[bt].blocks[i].Y - 1))
                            {
                                //DUST_DOWN           
                                blockInfos[blockToUse].blockDustAnim[blockTypeInfo[bt].blocks[i].X].gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
                                // Dust is picked by the segment's X offset for vertical moves and
                                // its Y offset for horizontal ones, so each column or row of the
                                // shape has its own animator.
                                blockInfos[blockToUse].blockDustAnim[blockTypeInfo[bt].blocks[i].X].AnimationStart(bx + blockTypeInfo[bt].blocks[i].X + 0.5f,
                                                                                                                   by + blockTypeInfo[bt].blocks[i].Y + 0);

                                didDustEffect = true;
                                // Landing on an unminable cell also triggers the shock particles
                                // and camera shake after the loop.
                                if (Globals.Blocks.IsUnMinableBlock(bx + blockTypeInfo[bt].blocks[i].X, by + blockTypeInfo[bt].blocks[i].Y-1))
                                {
                                    doCrack = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        //FOR RISING THEY WILL CYCLE IN THE PATH
                        if (blockTypeInfo[bt].topBlock[i] && Globals.Blocks.IsVisible(bx + blockTypeInfo[bt].blocks[i].X, by + blockTypeInfo[bt].blocks[i].Y + 1))
                        {
                            //DUST_UP           
                            blockInfos[blockToUse].blockDustAnim[blockTypeInfo[bt].blocks[i].X].gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
                            blockInfos[blockToUse].blockDustAnim[blockTypeInfo[bt].blocks[i].X].AnimationStart(bx + blockTypeInfo[bt].blocks[i].X + 0.5f,
                                                                                                               by + blockTypeInfo[bt].blocks[i].Y + 1);
                            didDustEffect = true;
                        }
                    }
                }
                else
                {
                    if (blockInfos[blockToUse].moveDir.X == -1)
                    {
                        //FOR LEFT PATHS WE STOP WHERE THE MOVING SEGMENT IS
                        if (blockTypeInfo[bt].leftBlock[i] && Globals.Blocks.IsVisible(bx + blockTypeInfo[bt].blocks[i].X - 1, by + blockTypeInfo[bt].blocks[i].Y))
                        {
                            //DUST_LEFT                   
                            blockInfos[blockToUse].blockDustAnim[blockTypeInfo[bt].blocks[i].Y].gameObject.transform.eulerAngles = new Vector3(0, 0, 90);
                            // Sideways dust is rotated 90 degrees and placed on the segment's
                            // leading edge, half a cell up.
                            blockInfos[blockToUse].blockDustAnim[blockTypeInfo[bt].blocks[i].Y].AnimationStart(bx + blockTypeInfo[bt].blocks[i].X + 0,
                                                                                                               by + blockTypeInfo[bt].blocks[i].Y + 0.5f);
                            didDustEffect = true;
                        }
                    }
                    else
                    {
                        //FOR RIGHT PATHS WE STOP WHERE THE MOVING SEGMENT IS
                        if (blockTypeInfo[bt].rightBlock[i] && Globals.Blocks.IsVisible(bx + blockTypeInfo[bt].blocks[i].X + 1, by + blockTypeInfo[bt].blocks[i].Y))
                        {
                            //DUST_RIGHT   
                            blockInfos[blockToUse].blockDustAnim[blockTypeInfo[bt].blocks[i].Y].gameObject.transform.eulerAngles = new Vector3(0, 0, 90);
                            blockInfos[blockToUse].blockDustAnim[blockTypeInfo[bt].blocks[i].Y].AnimationStart(bx + blockTypeInfo[bt].blocks[i].X + 1,
                                                                                                               by + blockTypeInfo[bt].blocks[i].Y + 0.5f);
                            didDustEffect = true;
                        }
                    }
                }

                //NEXT TO BLOCK - CHECK FOR DISLOCATES ON PUZZLES THAT ARE NOT VERTICAL
                if (blockInfos[blockToUse].moveDir.Y == 0)
                {
                    // After a sideways stop, the cell just behind each trailing segment is checked
                    // for a dislodge, with an unlimited distance of 99999.
                    if (blockInfos[blockToUse].moveDir.X == -1)
                    {
                        if (blockTypeInfo[bt].rightBlock[i] && Globals.Blocks.ChkPhysBlockDislodge(bx + blockTypeInfo[bt].blocks[i].X + 1, by + blockTypeInfo[bt].blocks[i].Y, 99999))                            
                        {
                            doPuzzleReset = true;
                        }
                    }
                    else
                    {
                        if (blockTypeInfo[bt].leftBlock[i] && Globals.Blocks.ChkPhysBlockDislodge(bx + blockTypeInfo[bt].blocks[i].X - 1, by + blockTypeInfo[bt].blocks[i].Y, 99999))                            
                        {
                            doPuzzleReset = true;
                        }

                    }
                }
            }
        }

        if (doPuzzleReset)
        {
            Globals.Blocks.UpdateMesh();
        }

        if (doCrack)
        {
            // The shock particles start from the centre of the block's collider bounds.
            blockInfos[blockToUse].shockParticles.transform.position = blockInfos[blockToUse].blockGO.GetComponent<PolygonCollider2D>().bounds.center;
            blockInfos[blockToUse].shockParticles.GetComponent<ParticleSystem>().Play();
            Globals.LevelController._playerCameraFollow.StartShake(0.2f, 0.1f);
        }

        // A magnetised stop can send the block on instead of writing it into the terrain.
        if (magneticPath != 0)
        {
            bool loopDone = true;
            bool extraCheck = true;
            int btSeg = 0;
            int magDist = 0;
            Utils.IntVector2 magDir = new Utils.IntVector2(0, 0);

            //CHECK FOR ATTRACT ONLY - GET MAGNETIZED LOOP
            if (Utils.IsBitSet(magneticPath, PHYS_BLOCKS.MAG_PATH.ATTRACT.DOWN) || Utils.IsBitSet(magneticPath, PHYS_BLOCKS.MAG_PATH.REPEL.DOWN))
            {
                // The four direction tests run in order, so a later match replaces an earlier one:
                // right wins over left, left over up, and up over down.
                magDir = new Utils.IntVector2(0, -1);
            }
            if (Utils.IsBitSet(magneticPath, PHYS_BLOCKS.MAG_PATH.ATTRACT.UP) || Utils.IsBitSet(magneticPath, PHYS_BLOCKS.MAG_PATH.REPEL.UP))
            {
                magDir = new Utils.IntVector2(0, 1);
            }
            if (Utils.IsBitSet(magneticPath, PHYS_BLOCKS.MAG_PATH.ATTRACT.LEFT) || Utils.IsBitSet(magneticPath, PHYS_BLOCKS.MAG_PATH.REPEL.LEFT))
            {
                magDir = new Utils.IntVector2(-1, 0);
            }
            if (Utils.IsBitSet(magneticPath, PHYS_BLOCKS.MAG_PATH.ATTRACT.RIGHT) || Utils.IsBitSet(magneticPath, PHYS_BLOCKS.MAG_PATH.REPEL.RIGHT))
            {
                magDir = new Utils.IntVector2(1, 0);
            }

            // Path colours of the chosen magnet value, compared with each cell along the way just
            // as in UpdateBlockPosInArray.
            int thisColor = (int)(magneticPath & 0xF0) >> 4;
            int thisColor2 = (int)(magneticPath & 0xF);

            //FIND HOW FAR THE MAGNETIZED PATH GOES
            //MUST CONTINUE TO END BEFORE CHECKING THE TT BEHIND SINCE THAT CHECKS IF MOVING/RISING
            bool stopNowCauseSegToEdgeOfVisible = false;
            // Extends magDist one cell per pass while three things hold: no segment's next cell is
            // visible or occupied by another moving block, at least one segment's current cell
            // matches a path colour, and at least one segment is supported there. Each pass starts
            // by assuming no colour match and no support.
            while (loopDone && extraCheck && !stopNowCauseSegToEdgeOfVisible)
            {
                extraCheck = false;
                stopNowCauseSegToEdgeOfVisible = true;
                for (int i = 0; i < numBlocksInBlock; i++)
                {
                    if (blockTypeInfo[bt].blocks[i] != PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
                    {
                        // (x2, y2) is the cell a segment would enter next; (x1, y1) is the cell it
                        // reaches at the current distance.
                        int x2 = bx + blockTypeInfo[bt].blocks[i].X + magDir.X * (magDist + 1);
                        int y2 = by + blockTypeInfo[bt].blocks[i].Y + magDir.Y * (magDist + 1);
                        int x1 = bx + blockTypeInfo[bt].blocks[i].X + magDir.X * magDist;
                        int y1 = by + blockTypeInfo[bt].blocks[i].Y + magDir.Y * magDist;
                        if (Globals.Blocks.IsVisible(x2, y2) || Globals.Blocks.IsPhysMoving(x2, y2, blockInfos[blockToUse].physID))
                        {
                            loopDone = false;
                        }

                        int thatColor = (Globals.Blocks.GetMagnetizedPath(x1, y1, blockInfos[blockToUse].blockID) & 0xF0) >> 4;
                        int thatColor2 = Globals.Blocks.GetMagnetizedPath(x1, y1, blockInfos[blockToUse].blockID) & 0xF;

                        //CAN TRAVEL THROUGH BLOCKS
                        if ((thisColor == thatColor) || (thisColor2 == thatColor2))
                        {
                            extraCheck = true;
                        }

                        //GET THE LEFTOST-BOTTOM-MOST ONE - USE THAT FOR THE EDGE COLLIDER
                        if (magDist == 0)
                        {
                            // At the starting distance, the last segment in index order on the
                            // leading edge for an up, left or right path becomes btSeg, the
                            // segment whose cell meets the stop edge.
                            if ((magDir.Y == 1 && blockTypeInfo[bt].topBlock[i]) || (magDir.X == -1 && blockTypeInfo[bt].leftBlock[i]) || (magDir.X == 1 && blockTypeInfo[bt].rightBlock[i]))
                            {
                                btSeg = i;
                            }
                        }

                        //IF A BLOCK IS ABOVE IN A MAGNETISED DIRECTION DONT BLOCK MOVEMENT
                        byte MagDirScanLeft = Globals.Blocks.GetMagnetizedPath(x1, y1, blockInfos[blockToUse].blockID);
                        // A segment counts as supported when the cell below it is visible or its
                        // current cell carries an up bit, attract or repel; if no segment is
                        // supported, the loop ends and the block will drop afterwards.
                        if (Globals.Blocks.IsVisible(x1, y1 - 1) || Utils.IsBitSetNotNull(MagDirScanLeft, PHYS_BLOCKS.MAG_PATH.REPEL.UP) || Utils.IsBitSetNotNull(MagDirScanLeft, PHYS_BLOCKS.MAG_PATH.ATTRACT.UP))
                        {
                            stopNowCauseSegToEdgeOfVisible = false;
                        }


                    }
                }

                //FOR ALL BLOCK PARTS IN A LOOP IT WILL STOP WITH EXTRACHECK TRUE - WE CAN THE MAY AS A LOOP
                if (loopDone && extraCheck && !stopNowCauseSegToEdgeOfVisible)
                {
                    // The distance grows only when every condition still holds, so the pass that
                    // ends the loop does not add to it.
                    magDist++;
                }
            }

            //MAKE SURE WE ARE NOT FALLING AFTER HITTING A GROUND - WHEN WE CAN FALL 1 WE HIT THE 2 FALLING LOOP AND THAT HITS THE SAME BLOCK THAT CAUSES US TO FALL!
            if (magDist > 0 && !blockInfos[blockToUse].FallAfterStop)
            {
                // Stop cell for btSeg: negative directions move magDist cells and positive ones
                // magDist + 1, the cell past the leading edge. A segment at x = 4 with magDist 3
                // gets 8 moving right and 1 moving left.
                int bx2 = bx + blockTypeInfo[bt].blocks[btSeg].X + magDir.X * (magDist + (magDir.X == -1 ? 0 : 1));
                int by2 = by + blockTypeInfo[bt].blocks[btSeg].Y + magDir.Y * (magDist + (magDir.Y == -1 ? 0 : 1));

                // Upward paths get a horizontal edge across the stop cell's column; every other
                // direction gets a vertical edge spanning the stop cell's row.
                if (magDir.Y == 1)
                {
                    blockInfos[blockToUse].blockStopCollider.GetComponent<EdgeCollider2D>().points = new Vector2[] {new Vector2(bx2 + (0.1f), by2),
                                                                                                                 new Vector2(bx2 + (1 - 0.1f), by2)};

                }
                else
                {
                    blockInfos[blockToUse].blockStopCollider.GetComponent<EdgeCollider2D>().points = new Vector2[] {new Vector2(bx2, by2 + (0.1f)),
                                                                                                                  new Vector2(bx2, by2 + (1 - 0.1f))};
                }

                blockInfos[blockToUse].moveStopPosX = bx2;
                blockInfos[blockToUse].moveStopPosY = by2;

                blockInfos[blockToUse].blockThatWillHitCollider = btSeg;

                // Mass and drag follow the new magnet direction, not the direction the block
                // arrived in.
                SetMassDrag(blockToUse, magDir);

                blockInfos[blockToUse].blockStopCollider.SetActive(true);


                //PUT BACK IN THE ARRAY PRIOR TO STOP
                UpdateBlockPosInArray(blockToUse, blockInfos[blockToUse].blockGO.transform.position, true, true);

                // The first refresh above still uses the old moveDir, so it clears the trailing
                // cells left by the arrival; only after that is the direction switched and the
                // block placed again as a first placement.
                blockInfos[blockToUse].moveDir = magDir;
                blockInfos[blockToUse].moveDist = magDist;

                // Gives the PhysBlock component the new direction to move along.
                blockInfos[blockToUse].blockGO.GetComponent<PhysBlock>().MagnetizeBlock(blockInfos[blockToUse].moveDir);

                //RESET POSITION TO FORCE MIN MAX BLOCK DETECT
                blockInfos[blockToUse].lastPos.Reset();
                blockInfos[blockToUse].movedDistSoFar.Reset();
                //SET INITIAL POSITION REF IN BLOCK ARRAY
                UpdateBlockPosInArray(blockToUse, blockInfos[blockToUse].blockGO.transform.position, true, false);

                // A path that ended without support flags the slot, so the next BlockStopped for
                // it skips the magnet continuation and transfers the block.
                if (stopNowCauseSegToEdgeOfVisible)
                {
                    blockInfos[blockToUse].FallAfterStop = true;
                }
                // The slot stays in use and PhysBlocksActive is unchanged, because the block keeps
                // moving.
                doTransfer = false;
            }
        }


        //TRANSFER PARENT OF BODY TO LEVEL IF WE GOT STUCK IN BLOCK
        if (!Globals.PlayerController.PhysMover.transform.parent.CompareTag("TheLevelTag"))
        {
            // The player's mover goes back under the level; when the block carries on along a
            // path, the mover is also stopped.
            Globals.PlayerController.PhysMover.transform.parent = Globals.LevelController.transform;
            if (!doTransfer)
            {
                Globals.PlayerController.StopPhysBlockMover();
            }
        }

        if (doTransfer)
        {
            // Transfer: the block's cells become terrain, minX takes the puzzle group of the first
            // used segment (255 until then), smokeDist counts segments on end markers of this
            // block's colour, and youCrushedTheWrong records a segment on a marker of another
            // colour.
            Vector2 smokePos = new Vector2(0, 0);
            //PUZZLE GROUP OF THE BLOCK
            int minX = 255;
            int smokeDist = 0;
            bool youCrushedTheWrong = false;

            //PUT IN ARRAY TABLE
            for (int i = 0; i < numBlocksInBlock; i++)
            {
                if (blockTypeInfo[bt].blocks[i] != PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
                {
                    // Each segment is written with its type, ids and segment index, which lets the
                    // grid keep track of which sprite fills the cell.
                    Globals.Blocks.AddPhysSprite(bx + blockTypeInfo[bt].blocks[i].X, by + blockTypeInfo[bt].blocks[i].Y, bt, blockInfos[blockToUse].physID, blockInfos[blockToUse].blockID, i);

                    //GET THE PUZZLE GROUP FROM THE FIRST SEGMENT
                    if (minX == 255)
                    {
                        minX = Globals.Blocks.GetPuzzleAreaGroupID(bx + blockTypeInfo[bt].blocks[i].X, by + blockTypeInfo[bt].blocks[i].Y);
                    }

                    //IF MOVING LEFT/RIGHT KEEP THE BOTTOM SEGMENT POSITION
                    if (blockInfos[blockToUse].moveDir.X != 0 && blockTypeInfo[bt].bottomBlock[i])
                    {
                        // For sideways moves the last bottom segment in index order is remembered;
                        // the cell under it is checked for a dislodge further down.
                        smokePos = new Vector2(bx + blockTypeInfo[bt].blocks[i].X, by + blockTypeInfo[bt].blocks[i].Y);
                    }

                    // An end-marker colour of 0xFF means the cell is not an end marker.
                    int thisColor = Globals.Blocks.GetPhysBlockEmColor(bx + blockTypeInfo[bt].blocks[i].X, by + blockTypeInfo[bt].blocks[i].Y);
                    //ON END MARKER GROUP INCREMENT IF MATCH COLOR; ELSE - INVALID LEVEL
                    if (thisColor != 0xFF)
                    {
                        if (blockInfos[blockToUse].blockID == thisColor)
                        {
                            smokeDist++;
                        }
                        else
                        {
                            youCrushedTheWrong = true;
                        }
                    }

                }
            }

            //RESET MINI MAP
            for (int i = 0; i < blockTypeInfo[bt].blocks.Length; i++)
            {
                if (blockTypeInfo[bt].blocks[i] != PHYS_BLOCKS.PHYS_BLOCK_NOT_USED)
                {
                    // Clears the minimap cells marked by MakeBlockActive, using the same truncated
                    // position plus offset.
                    int bX = (int)blockInfos[blockToUse].blockGO.transform.position.x + blockTypeInfo[bt].blocks[i].X;
                    int bY = (int)blockInfos[blockToUse].blockGO.transform.position.y + blockTypeInfo[bt].blocks[i].Y;
                    Globals.Blocks.SetPhysBlockMiniMap(bX, bY, false);
                }
            }

            //TO FORCE ONTO THE LAST ARRAY POSITION
            UpdateBlockPosInArray(blockToUse, blockInfos[blockToUse].blockGO.transform.position, true, false);

            //MAKE THE ACTUAL TERRAIN ITEM - CHECK FOR DISLODGES ALSO - BEFORE WE TURN OFF BLOCK...
            if (blockInfos[blockToUse].moveDir.X != 0)
            {
                //CHECK FOR PLAYER DISLODGE FOR NON-VERTICAL PLAYS
                if (Globals.Blocks.ChkPhysBlockDislodge((int)smokePos.x, (int)smokePos.y - 1, 99999))
                {
                    // A dislodge under a block that stopped sideways skips the end-marker checks
                    // and makes the method return false.
                    doTransfer = false;
                }
            }
            //TO SHOW IN PUZZLE MODE
            Globals.Blocks.UpdateMesh();
            //BECAUSE WE DONT ALWAYS MAKE EXACT COLLIDER AS THIS PHYS BLOCK - REMODEL THE TERRAIN COLLIDER HERE - THIS RESETS TERRAIN COLLIDER!
            Globals.Blocks.UpdateColliders(bx, by, blockTypeInfo[bt].numCols, blockTypeInfo[bt].numRows);

            //RELEASE PHYS BLOCK
            blockInfos[blockToUse].blockGO.SetActive(false);
            // With the body and stop edge off and the slot marked free, MakeBlockActive can reuse
            // this slot.
            blockInfos[blockToUse].blockStopCollider.SetActive(false);
            blockInfos[blockToUse].used = false;
            PhysBlocksActive--;

            //ENDMARKERS IN THE SAME GROUP
            int thisEmCount = 0;
            if (doTransfer)
            {
                // Group ids index EndMarkerGroups, which Awake sizes for ids 0 to 9.
                if (minX != 255)
                {
                    for (int i=0; i< EndMarkerGroups[minX].Count; i++)
                    {
                        // Counts the group's markers whose cell now holds a block of the marker's
                        // colour, so the count covers every block in the group, not only this one.
                        if (Globals.Blocks.GetPhysBlockColor((int)EndMarkerGroups[minX][i].pos.x, (int)EndMarkerGroups[minX][i].pos.y) == EndMarkerGroups[minX][i].color)
                        {
                            thisEmCount++;
                        }
                    }

                    //COMPLETE PUZZLE IF NOW COMPLETE - MUST DO AFTER CHECK FOR MATCH COLOR ABOVE FIRST
                    if (EndMarkerGroups[minX].Count == thisEmCount)
                    {
                        // A puzzle is completed only once; later solves of an already complete
                        // group are ignored.
                        if (!IsPuzzleComplete(minX))
                        {
                            CompletePuzzle(minX);
                        }
                    }
                    else
                    {
                        if (youCrushedTheWrong)
                        {
                            // A wrong colour on a marker takes priority over a correct one; the
                            // correct-block horn plays only when some segment matched but the
                            // group is not yet complete. The chosen sound plays at the end of the
                            // method.
                            doPuzzleResetSound = (int)GAME_SOUND_INDEXER.HORN_3;
                        }
                        else if (smokeDist > 0)
                        {
                            doPuzzleResetSound = (int)GAME_SOUND_INDEXER.HORN_2;
                        }
                    }
                }
            }

        }
        //FIRST TIME A BLOCK STOPS SIDEWAYS IN A PUZZLE ROOM - TELL ABOUT THE ROOM RESET
        if (!Globals.PlayerController.PlayerKilled() && !resetting && blockInfos[blockToUse].moveDir.Y == 0)
        {
            // The room-reset hint is offered only for sideways stops in a puzzle area, only while
            // the player is alive and not during a reset.
            if (Globals.Blocks.IsPuzzleArea(bx, by))
            {
                //PROMPT TUT
                if(Globals.DataStoreGeneral.TutorialStage == 1)
                {
                    if (!Globals.DataStoreGeneral.TutorialFirstStage01Message12)
                    {
                        // Set before the modal is shown, so the hint appears once per save.
                        Globals.DataStoreGeneral.TutorialFirstStage01Message12 = true;
                        Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(STATIC_PARAMS_MSGS.INFO_ROOM_RESET), new string[] { "OK" }, new Action[] { () =>
                        {
                            Globals.DataStorePirateMessages.IssueMsg(PIRATE_MSGS.INFO_ROOM_RESET, false, true);
                        } }, 0, 0, 1, STATIC_PARAMS_MSGS.INFO_ROOM_RESET);
                    }
                }
            }
        }


        // Sounds are played last, after all state changes for this stop.
        if (didDustEffect)
        {
            Globals.SoundController.PlaySound((int)GAME_SOUND_INDEXER.DUST_FALL);
        }
        if(doPuzzleResetSound != -1)
        {
            Globals.SoundController.PlaySound(doPuzzleResetSound);
        }
        return doTransfer;
    }

    /// <summary>
    /// Reused result buffer for OverlapCircleNonAlloc in ReallyPuzzleReset; its length of 50 also
    /// tells that loop when the buffer came back full.
    /// </summary>
    private UnityEngine.Collider2D[] _collidersHit = new UnityEngine.Collider2D[50];
    
    /// <summary>
    /// Records a completed puzzle: ignored while a reset is running, updates stats and solve-order
    /// tracking, then unlocks the exit door on terrator levels or spawns the puzzle's chest
    /// elsewhere, and finally marks the puzzle complete.
    /// </summary>
    public void CompletePuzzle(int puzzleID)
    {
        if (resetting)
        {
            return;
        }

        Globals.DataStoreStats.NumPuzzlesCompleted[Globals.DataStoreGeneral.CurrWorldID]++;
        Globals.DataStoreStats.NumPuzzlesCompletedDetail[Globals.DataStoreGeneral.CurrWorldID, puzzleID]++;

        //CHEST NUM (puzzleID) IS NUMBER OF PUZZLES COMPLETED - ARE THEY IN ORDER?
        if (!Globals.DataStoreGeneral.IsTerratorLevel)
        {
            // Solve-order tracking only runs while the flag is still true; once cleared here it
            // stays cleared.
            if (Globals.DataStoreGeneral.PuzzlesSolvedInOrder)
            {
                //FIRST IS ALWAYS IN ORDER LEVEL << DEFAULT
                if (Globals.DataStoreStats.NumPuzzlesCompleted[Globals.DataStoreGeneral.CurrWorldID] == 1)
                {
                    // On the first completion in this world, puzzle 0 resets LastPuzzleSolved to
                    // -1 so the n + 1 test below passes (0 = −1 + 1); any other first puzzle ends
                    // the in-order run.
                    if (puzzleID == 0)
                    {
                        //SHOULD BE 0
                        Globals.DataStoreGeneral.LastPuzzleSolved = -1;
                    }
                    else
                    {
                        Globals.DataStoreGeneral.PuzzlesSolvedInOrder = false;
                    }
                }
                //NOT A NEW LEVEL
                if (puzzleID != Globals.DataStoreGeneral.LastPuzzleSolved + 1)
                {
                    // Solving 0, then 1, then 3 fails here, because 3 is not 1 + 1.
                    Globals.DataStoreGeneral.PuzzlesSolvedInOrder = false;
                }
                //CHECK AGAINST IF THIS ROOM IS GOING FROM n to n+1 : n=LastPuzzleSolved, puzzleID=n+1
                Globals.DataStoreGeneral.LastPuzzleSolved = puzzleID;
            }
        }

        //TERRATOR STYLE
        if (Globals.DataStoreGeneral.IsTerratorLevel)
        {
            // Terrator levels open the puzzle's exit door instead of spawning a chest;
            // PuzzleData[puzzleID].TheExitDoor must be set through SetPuzzleExitDoor first.
            PuzzleData[puzzleID].TheExitDoor.UnlockDoor(0);
            Globals.SoundController.PlaySound((int)GAME_SOUND_INDEXER.THWOCK_0);            

            if (!Globals.DataStoreGeneral.MsgFirstPuzzleCompleteTerrator)
            {
                Globals.DataStorePirateMessages.IssueMsg(PIRATE_MSGS.FIRST_PUZZLE_COMPLETED_5_TERRATORS, false, false);
                Globals.DataStoreGeneral.MsgFirstPuzzleCompleteTerrator = true;
            }
            //ALWAYS CHECK ON 6 - FINAL ROOM
            if (puzzleID == 6)
            {
                SpawnFinalChest(puzzleID);
                Globals.DataStoreStats.AchievementsPuzzelOrderChk();
            }
        }
        else
        {
            //ADD NEW PUZZLE CHEST AT THIS POSITION
            PuzzleChests[puzzleID].SpawnChest((int)PUZZLE_RETURN_TYPE.SPAWN);
            // The chest's position is sent to the minimap and flashed there.
            Globals.Blocks.UpdateMiniMapPuzzleChest(puzzleID, (int)PuzzleChests[puzzleID].transform.position.x, (int)PuzzleChests[puzzleID].transform.position.y);
            Globals.GUI_Hud.MiniMap.FlashChest(puzzleID, (int)PuzzleChests[puzzleID].transform.position.x, (int)PuzzleChests[puzzleID].transform.position.y, false);



            //SHOW MSG OR FIRST ONE
            if (Globals.DataStoreGeneral.TutorialStage != TUTORIAL_STAGES.DONE)
            {                
                // The tutorial modal also sets MsgFirstPuzzleComplete, so the non-tutorial
                // first-puzzle message is not shown afterwards.
                if (!Globals.DataStoreGeneral.TutorialFirstStage01Message06)
                {
                    Globals.DataStoreGeneral.TutorialFirstStage01Message06 = true;
                    Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(STATIC_PARAMS_MSGS.FIRST_PUZZLE_COMPLETE), new string[] { "OK" }, new Action[] { () =>
                    {
                        Globals.DataStorePirateMessages.IssueMsg(PIRATE_MSGS.FIRST_PUZZLE_COMPLETE, false, true);
                    } }, 0, 0, 1, STATIC_PARAMS_MSGS.FIRST_PUZZLE_COMPLETE);
                    Globals.DataStoreGeneral.MsgFirstPuzzleComplete = true;
                    Globals.SoundController.PlaySound((int)GAME_SOUND_INDEXER.HORN_1);
                }
            }
            else
            {
                if (!Globals.DataStoreGeneral.MsgFirstPuzzleComplete)
                {
                    Globals.DataStorePirateMessages.IssueMsg(PIRATE_MSGS.FIRST_PUZZLE_COMPLETED_4_TREASURE, false, false);
                    Globals.DataStoreGeneral.MsgFirstPuzzleComplete = true;
                }
            }
        }

        //SET TO COMPLETE
        SetPuzzleComplete(puzzleID);
    }

    /// <summary>
    /// Chest accessors below index PuzzleChests, whose entries stay null until AddChest registers a
    /// chest for that group.
    /// </summary>
    public bool ChestHasItemsIn(int p)
    {
        return PuzzleChests[p].HasItemsIn();
    }
    public bool ChestHasTokenIn(int p)
    {
        return PuzzleChests[p].HasTokenIn();
    }

    public Vector2 GetPuzzleChestPos(int p)
    {
        return PuzzleChests[p].transform.position;
    }


    /// <summary>
    /// Spawns the boss chest at index p, marks it on the minimap and starts the camera-pan
    /// sequence; IsDoingFinalChestCameraPan reports true until the player dismisses the closing
    /// modal.
    /// </summary>
    public void SpawnFinalChest(int p)
    {

        PuzzleChests[p].SpawnChest((int)PUZZLE_RETURN_TYPE.SPAWN_BOSS);
        Globals.Blocks.UpdateMiniMapPuzzleChest(p, (int)PuzzleChests[p].transform.position.x, (int)PuzzleChests[p].transform.position.y);
        Globals.GUI_Hud.MiniMap.FlashChest(p, (int)PuzzleChests[p].transform.position.x, (int)PuzzleChests[p].transform.position.y, false);

        //STARTS CINEMACHINE FOLLOW (WHICH CHECKS THE CHEST BOTTOM WORLD COLLIDERS)
        doingFinalChestCameraPan = true;
        StartCoroutine(SpawnFinalChestCO());

    }
    /// <summary>
    /// Final-chest sequence: starts boss music, freezes the player and hides the cursor, waits
    /// while the camera follows the cart, summons the boss if the player is alive, waits a second,
    /// then unfreezes and shows the closing modal.
    /// </summary>
    private IEnumerator SpawnFinalChestCO()
    {

        Globals.LevelController.TerratorSpawner.StartBossMusic();

        Globals.GUIController.SetCursorVisible(false);
        Globals.PlayerController.PlayerInfo.FreezePlayer();

        //SPOT ON CHEST
        ((LightFader2)Globals.LevelController.LightsPlayerSpotClose.GetComponent<LightFader2>()).enabled = true;


        //HUD CURSOR
        Globals.Blocks.HideCursorBlock();

        //FOLLOW CART - WAIT UNTIL DONE - CHECK DONE EVERYFRAME INCASE ANIM LONGER THAN WAIT
        Globals.LevelController._playerCameraFollow.FollowCart();
        // Checked every frame, so the wait lasts exactly as long as the cart keeps moving.
        while (Globals.LevelController._playerCameraFollow.IsCartMoving())
        {
            yield return null;
        }

        //SPAWN BOSSES
        if (!Globals.PlayerController.PlayerKilled())
        {
            //LIGHTS
            ((LightFader2)Globals.LevelController.LightsPlayerSpotClose.GetComponent<LightFader2>()).FadeOn();
            //BOSSES
            Globals.LevelController.TerratorSpawner.Summon((int)BOSS_SPAWN.GR, -1);
        }

        // WaitForSeconds uses scaled time, unlike the unscaled waits in ReallyPuzzleReset.
        yield return new WaitForSeconds(1f);

        if (!Globals.PlayerController.PlayerKilled())
        {
            Globals.PlayerController.PlayerInfo.UnFreezePlayer();
            Globals.GUIController.SetCursorVisible(true);
        }

        Globals.GUIController.DisplayModalInfo("The energy contained inside the chest that appeared is off the scale and those <b>uncovered buttons</b> are somehow connected to that power. My scanner is picking up 2 big life forms guarding it, my Alien needs to be careful!", new string[] { "OK" }, new Action[] { () =>
        {
            Globals.DataStorePirateMessages.IssueMsg(PIRATE_MSGS.DEFENDER_1, false, true);
            // The camera-pan flag is cleared only when the modal's OK runs, not when the coroutine
            // ends.
            doingFinalChestCameraPan = false;
            if (Globals.PlayerController.PlayerKilled())
            {
                Globals.SoundController.FadeAllDeath();
            }

        } });
        // Runs right after the modal is shown, without waiting for it to be dismissed.
        Globals.SoundController.UnPauseSound((int)GAME_SOUND_INDEXER.MUSIC_BOSS);
    }

    public void RemoveChestFrozenShield()
    {
        // Index 6 is the final chest on terrator levels, as in CompletePuzzle and SpawnFinalChest.
        PuzzleChests[6].RemoveFrozenShield();
    }

    public bool IsDoingFinalChestCameraPan()
    {
        return doingFinalChestCameraPan;
    }
    private bool doingFinalChestCameraPan = false;

    /// <summary>
    /// Count of vacated cells queued in blocksToCheck during the current UpdateBlockPosInArray
    /// call.
    /// </summary>
    private int blocksToCheckIdx;
    private Utils.IntVector2[] blocksToCheck = new Utils.IntVector2[3];

    /// <summary>
    /// One end marker: its grid position and the blockID colour that must rest on it.
    /// </summary>
    private class EndMarkerData
    {
        public Vector2 pos;
        public int color;
    }

    //STORE SEVERAL GROUP ELEMENTS FOR END MARKER
    private List<EndMarkerData>[] EndMarkerGroups = new List<EndMarkerData>[10];

    /// <summary>
    /// Chest per puzzle group, registered by AddChest; null entries are skipped when allocating
    /// items.
    /// </summary>
    private FixturePuzzleChest[] PuzzleChests = new FixturePuzzleChest[10];

    /// <summary>
    /// Static shape data for one block type, filled in Init; every per-segment array has
    /// uniqSprites entries, with unused ones at (-1,-1).
    /// </summary>
    public class BlockTypeData
    {
        public int numCols;
        public int numRows;
        /// <summary>
        /// Cell offset from the block's bottom-left for each global sprite index this type owns.
        /// </summary>
        public Utils.IntVector2[] blocks;
        public bool[] bottomBlock;
        public bool[] topBlock;
        public bool[] leftBlock;
        public bool[] rightBlock;
        public Vector2[] colliderPoints;
        /// <summary>
        /// The initialiser reads SpriteInfo.AtlasInfo when the object is built, so atlas info has
        /// to be loaded before Init runs.
        /// </summary>
        public Mesh[] meshes = new Mesh[SpriteInfo.AtlasInfo[(int)SKINTYPE.PHYS_BLOCK].Count];
    }

    /// <summary>
    /// One entry per block type; MakeBlockActive's physType indexes this array.
    /// </summary>
    public BlockTypeData[] blockTypeInfo = new BlockTypeData[10];

    /// <summary>
    /// State of one pool slot; the slot's objects are created once in Init and reused for every
    /// move.
    /// </summary>
    private class BlockInfo
    {
        /// <summary>
        /// True from MakeBlockActive until BlockStopped transfers the block back into the terrain.
        /// </summary>
        public bool used;
        public int physType;
        public int physID;
        public int blockID;
        /// <summary>
        /// Seconds left before a delayed block is unfrozen; Update counts it down and stops at
        /// zero.
        /// </summary>
        public float delayLeft;
        public GameObject blockGO;
        public GameObject blockStopCollider;
        public GameObject shockParticles;
        /// <summary>
        /// Unit step of the current move; BlockStopped may replace it with a magnet direction.
        /// </summary>
        public Utils.IntVector2 moveDir;
        /// <summary>
        /// Whole cells to travel, passed to the dislodge checks for vertical moves.
        /// </summary>
        public int moveDist;
        public float moveStopPosX;
        public float moveStopPosY;
        public int blockThatWillHitCollider;
        /// <summary>
        /// Last cell written to the grid; X = -1 marks the first-placement state
        /// UpdateBlockPosInArray checks for.
        /// </summary>
        public Utils.IntVector2 lastPos;
        public Utils.IntVector2 movedDistSoFar;
        /// <summary>
        /// Set when a magnetised path ends without support, so the next stop transfers the block
        /// instead of starting another path.
        /// </summary>
        public bool FallAfterStop;
        /// <summary>
        /// Indexed by segment X or Y offset, which never exceeds 2 among the ten types.
        /// </summary>
        public SpriteAnimator[] blockDustAnim = new SpriteAnimator[3];

    }

    /// <summary>
    /// Number of slots claimed by MakeBlockActive and not yet released by BlockStopped;
    /// ReallyPuzzleReset waits for zero.
    /// </summary>
    public int PhysBlocksActive = 0;
    /// <summary>
    /// Time.time of the last crush handled by ChkForCrush, used for its one-second gap.
    /// </summary>
    private float lastCrush = 0f;
    /// <summary>
    /// Set just before ReallyPuzzleReset starts; true means only move the player out and leave the
    /// room as it is.
    /// </summary>
    private bool justMove = false;
    /// <summary>
    /// True while ReallyPuzzleReset runs; CompletePuzzle and the room-reset hint do nothing while
    /// it is set.
    /// </summary>
    private bool resetting = false;

    /// <summary>
    /// Completion flag and exit door for one puzzle group; Awake creates all ten.
    /// </summary>
    private class PuzzleD
    {
        public bool Complete = false; //DEFAULT
        //EXIT DOOR FOR OPEN FUNCTION
        public FixtureDoor TheExitDoor;
    }

    private PuzzleD[] PuzzleData = new PuzzleD[10];

    public bool IsPuzzleComplete(int p)
    {
        return PuzzleData[p].Complete;
    }

    public void SetPuzzleComplete(int p)
    {
        PuzzleData[p].Complete = true;
    }

    public void SetPuzzleExitDoor(int p, FixtureDoor theD)
    {
        PuzzleData[p].TheExitDoor = theD;
    }

    /// <summary>
    /// group must be 0 to 9, since Awake creates only those lists.
    /// </summary>
    public void AddGroupItem(int group, Vector2 pos, int color)
    {
        EndMarkerGroups[group].Add(new EndMarkerData() { pos = pos, color = color });
    }

    public void AddChest(int group, FixturePuzzleChest pc)
    {
        PuzzleChests[group] = pc;
    }

    /// <summary>
    /// Fills puzzle chests with items for the current world. On the first world's terrator level
    /// only chest 6 gets one fixed item; elsewhere chest i gets the items listed for it in
    /// Consts.PUZZLE_CHEST_CONTENTS, skipping chests not registered.
    /// </summary>
    public void AllocatePuzzleChestItems()
    {
        List<DataStoreDB.DataFields.GamePacketItemData> items = new List<DataStoreDB.DataFields.GamePacketItemData>();

        //FIRST WORLD TERRATOR LEVEL - ONLY THE FINAL CHEST HAS AN ITEM
        if (Globals.DataStoreGeneral.CurrWorldID == 0 && Globals.DataStoreGeneral.IsTerratorLevel)
        {
            items.Clear();
            items.Add(new DataStoreDB.DataFields.GamePacketItemData() { PacketItemType = 17, PacketItemID = 4, PacketItemQty = 1 });
            PuzzleChests[6].AddItems(items);
            return;
        }

        for (int i = 0; i < Consts.PUZZLE_CHEST_CONTENTS[Globals.DataStoreGeneral.CurrWorldID].Count; i++)
        {
            // A UnityEngine.Object converts to false when it is null or destroyed, so unregistered
            // chests are skipped.
            if (PuzzleChests[i])
            {
                // One list is cleared and refilled for each chest before AddItems is called with
                // it.
                items.Clear();
                for (int c = 0; c < Consts.PUZZLE_CHEST_CONTENTS[Globals.DataStoreGeneral.CurrWorldID][i].Count; c++)
                {
                    items.Add(new DataStoreDB.DataFields.GamePacketItemData()
                    {
                        PacketItemType = Consts.PUZZLE_CHEST_CONTENTS[Globals.DataStoreGeneral.CurrWorldID][i][c].Type,
                        PacketItemID = Consts.PUZZLE_CHEST_CONTENTS[Globals.DataStoreGeneral.CurrWorldID][i][c].ID,
                        PacketItemQty = Consts.PUZZLE_CHEST_CONTENTS[Globals.DataStoreGeneral.CurrWorldID][i][c].Qty
                    });
                }
                PuzzleChests[i].AddItems(items);
            }
        }
    }

    //INIT
    private void Awake()
    {
        // Registers before any other component can call through Globals; Init still has to run
        // before blocks are used.
        Globals.PhysBlockController = this;

        for (int i = 0; i < 10; i++)
        {
            // Creates the ten end-marker lists and puzzle records that AddGroupItem, AddChest and
            // the completion checks index.
            EndMarkerGroups[i] = new List<EndMarkerData>();
            PuzzleData[i] = new PuzzleD();
        }
    }



    /// <summary>
    /// Counts down delayed blocks and unfreezes their vertical motion when the delay runs out, then
    /// disables itself once no block is still waiting; MakeBlockActive enables it again for the
    /// next delayed block.
    /// </summary>
    private void Update()
    {
        //THIS CODE ONLY RUNS IF IDLE IS OFF & WE ARE IN LEVEL
        bool turnUpdateBackOn = false;

        for (int i = 0; i < blockInfos.Length; i++)
        {
            if (blockInfos[i].used && blockInfos[i].delayLeft > 0f)
            {
                // Frame time is subtracted each frame, so a 0.5 s delay at 60 fps lasts about 30
                // frames.
                blockInfos[i].delayLeft -= Time.deltaTime;
                if (blockInfos[i].delayLeft <= 0f)
                {
                    blockInfos[i].delayLeft = 0f;
                    // Same constraints as an undelayed start: free vertically, locked in X and
                    // rotation.
                    blockInfos[i].blockGO.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
                }
                else
                {
                    turnUpdateBackOn = true;
                }
            }
        }
        if (!turnUpdateBackOn)
        {
            enabled = false;
        }
    }

    /// <summary>
    /// Starts a room reset for the puzzle the player is standing in. Completed rooms only move the
    /// player out, and a crush skips the confirmation modal; outside a puzzle area nothing happens.
    /// </summary>
    public void ResetPuzzle(bool crushed)
    {
        if (!Globals.Blocks.IsPuzzleArea(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY))
        {
            return;
        }

        if (IsPuzzleComplete(Globals.Blocks.GetPuzzleAreaGroupID(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY)))
        {
            //COMPLETE ROOMS ONLY MOVE THE PLAYER OUT
            if (crushed)
            {
                // justMove is set before the coroutine starts because ReallyPuzzleReset reads it
                // after its waits.
                justMove = true;
                StartCoroutine(ReallyPuzzleReset(crushed));
            }
            else
            {
                Globals.GUIController.DisplayModalInfo("Cannot reset, puzzle is complete.<br>Is the Alien stuck in the room and needs to exit?", new string[] { "Exit Room", "Cancel" }, new Action[] { () =>
                {
                    justMove = true;
                    StartCoroutine(ReallyPuzzleReset(crushed));
                }, null }, 0, 1, 0);
            }
            return;
        }

        if (crushed)
        {
            justMove = false;
            StartCoroutine(ReallyPuzzleReset(crushed));
        }
        else
        {
            Globals.GUIController.DisplayModalInfo("This will reset this puzzle room to its original setup.", new string[] { "Reset", "Cancel" }, new Action[] { () =>
            {
                justMove = false;
                StartCoroutine(ReallyPuzzleReset(crushed));
            }, null }, 0, 1, 0);
        }
    }

    /// <summary>
    /// Coroutine run by ResetPuzzle: hides a crushed player, waits 0.5 s of unscaled time, waits
    /// for every moving block to settle, and after a crush waits for the squish sound and another
    /// 0.5 s. If the player is still alive it then restores the room (unless justMove), moves the
    /// player out and, after a crush, brings the player back.
    /// </summary>
    private IEnumerator ReallyPuzzleReset(bool crushed)
    {
        resetting = true;

        if (crushed)
        {
            Globals.PlayerController.PlayerInfo.FreezePlayer();
            Globals.PlayerController.PlayerInfo.TheBody.SetActive(false);
            Globals.SoundController.PlaySound((int)GAME_SOUND_INDEXER.SQUISH);
        }

        float timeElapsed = 0f;
        // Unscaled time keeps the wait running even when the time scale is changed.
        while (timeElapsed < 0.5f)
        {
            timeElapsed += Time.unscaledDeltaTime;
            yield return null;
        }

        //WAIT FOR ALL MOVING BLOCKS TO SETTLE
        while (Globals.PhysBlockController.PhysBlocksActive > 0)
        {
            // Restoring while blocks are still moving would leave their cells half-written, so
            // this waits until BlockStopped has released every slot.
            yield return null;
        }

        if (crushed)
        {
            while (Globals.SoundController.IsPlaying((int)GAME_SOUND_INDEXER.SQUISH))
            {
                yield return null;
            }
            timeElapsed = 0f;
            while (timeElapsed < 0.5f)
            {
                timeElapsed += Time.unscaledDeltaTime;
                yield return null;
            }
        }

        if (!Globals.PlayerController.PlayerKilled())
        {
            Globals.PlayerController.PlayerInfo.StartInvincibility(3f);
            Globals.LevelController._playerCameraFollow.StartShake(0.2f, 0.1f);
            Globals.SoundController.PlaySound((int)GAME_SOUND_INDEXER.PUZZLE_RESET);
            Globals.LevelController.PuzzleResetParticle.transform.position = transform.position;
            Globals.LevelController.PuzzleResetParticle.Play();

            if (!justMove)
            {
                Globals.Blocks.RestorePuzzleArea(Globals.Blocks.GetPuzzleAreaGroupID(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY));
            }

            // On the first world outside terrator levels the player goes to the group's portal end
            // point; elsewhere to the outside of the puzzle door.
            if (Globals.DataStoreGeneral.CurrWorldID == 0 && !Globals.DataStoreGeneral.IsTerratorLevel)
            {
                Globals.PlayerController.PlayerInfo.TheBody.transform.position = Globals.Blocks.GetPortalEndPoint(Globals.Blocks.GetPuzzleAreaGroupID(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY));
            }
            else
            {
                //CLEAR ENEMIES FROM OUTSIDE THE DOOR BEFORE PLACING THE PLAYER THERE
                int numHit = _collidersHit.Length;
                Vector2 doorPos = Globals.Blocks.GetPuzzleDoorOutside(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY);
                // Starts at the buffer length so the overlap query runs at least once, and repeats
                // while a query fills all 50 slots, since more enemies may still be in range.
                while (numHit == _collidersHit.Length)
                {
                    numHit = Physics2D.OverlapCircleNonAlloc(doorPos, 3f, _collidersHit, Consts.LAYERS.MASKS.ENEMY_COLLIDERS);
                    for (int i = 0; i < numHit; i++)
                    {
                        // Each hit collider's parent must carry an EnemyAI, whose slot number
                        // identifies the enemy to damage.
                        Globals.EnemyController.DamageEnemy(_collidersHit[i].transform.parent.GetComponent<EnemyAI>().EnemySlotNo, -1f, false, false, false, 0f, 8);
                    }
                }
                Globals.PlayerController.PlayerInfo.TheBody.transform.position = doorPos;
            }

            if (crushed)
            {
                Globals.PlayerController.PlayerInfo.UnFreezePlayer();
                Globals.PlayerController.PlayerInfo.TheBody.SetActive(true);
                // The crush explanation is shown once per save.
                if (!Globals.DataStoreGeneral.MsgFirstPuzzleCrush)
                {
                    Globals.GUIController.DisplayModalInfo("The puzzle rooms seem to have some kind of special time reversal system for when the Alien gets squished... that's lucky!", new string[] { "OK" }, new Action[] { () =>
                    {
                    } }, 0, 0, 1);
                    Globals.DataStoreGeneral.MsgFirstPuzzleCrush = true;
                }
            }
        }

        resetting = false;
    }

    /// <summary>
    /// Handles a crushing block at most once per second: inside a puzzle area it resets the room as
    /// a crush, elsewhere it kills the player. Returns true only when it acted.
    /// </summary>
    public bool ChkForCrush(PhysBlock theBlock)
    {
        bool didCrush = false;

        if (theBlock.CanBlockCrush() && Time.time - lastCrush > 1f)
        {
            if (Globals.Blocks.IsPuzzleArea(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY))
            {
                ResetPuzzle(true);
            }
            else
            {
                Globals.PlayerController.InstaKill(5);
            }
            lastCrush = Time.time;
            didCrush = true;
        }

        return didCrush;
    }
}
