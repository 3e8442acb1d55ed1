/*
 * Animates a teleporter token pickup. StartTokenEffect maps the token's icon into the quad's UVs
 * and places the effect at the player or at a puzzle chest. It then shows the token tiny and
 * transparent and starts the particles. Update grows and fades the token in, holds it, stops
 * particle emission 2 s into the hold and fades it out from 3 s. It deactivates the object once
 * fading ends and ParticlesFinished is true, which this class never sets itself.
 */
using UnityEngine;

public class PickupTokenEffect : MonoBehaviour {
    public GameObject TheToken;
    public ParticleSystem TheParticles;
    public bool ParticlesFinished;
    bool grow;
    Color fadeColor;
    /// <summary>
    /// Time.time when growth finished; the 2 s and 3 s hold thresholds are measured from it.
    /// </summary>
    float holdStartTime;
    bool particlePlaying, fadingFinished;

    /// <summary>
    /// True from StartTokenEffect until emission stops at the 2 s mark, even while already emitted
    /// particles are still alive.
    /// </summary>
    public bool IsParticlePlaying() {
        return particlePlaying;
    }

    public void StartTokenEffect(int invItemID) {
        // - Set token sprite by ID
        int tokenSpriteID = Globals.DataStoreInventory.GetItem(Consts.INVENT.INVENT_CLASS_TYPES.TELEPORTER_TOKENS, invItemID).IconSprite;
        // U offset: the sprite's column (the remainder part of ID over sprites per row, scaled
        // back up) times one sprite's UV step including border, plus one pixel so it starts inside
        // the border.
        float spU = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[(int)Consts.SPRITES.Atlasses.GUI] * ((tokenSpriteID / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int)Consts.SPRITES.Atlasses.GUI] % 1) * Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int)Consts.SPRITES.Atlasses.GUI]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[(int)Consts.SPRITES.Atlasses.GUI];
        // V offset from the row, the whole part of ID over sprites per row; with 8 sprites per
        // row, ID 10 lands in row 1.
        float spV = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[(int)Consts.SPRITES.Atlasses.GUI] * (int)(tokenSpriteID / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int)Consts.SPRITES.Atlasses.GUI]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[(int)Consts.SPRITES.Atlasses.GUI];
        Vector2[] theUVs = new Vector2[4];
        theUVs[0] = new Vector2(spU, spV);
        // Corners step by the UV unit without border, so the quad covers only the sprite: (u,v),
        // (u,v+unit), (u+unit,v+unit), (u+unit,v).
        theUVs[1] = new Vector2(spU, spV + Consts.SPRITES.ATLAS_ONE_UV_UNIT[(int)Consts.SPRITES.Atlasses.GUI]);
        theUVs[2] = new Vector2(spU + Consts.SPRITES.ATLAS_ONE_UV_UNIT[(int)Consts.SPRITES.Atlasses.GUI], spV + Consts.SPRITES.ATLAS_ONE_UV_UNIT[(int)Consts.SPRITES.Atlasses.GUI]);
        theUVs[3] = new Vector2(spU + Consts.SPRITES.ATLAS_ONE_UV_UNIT[(int)Consts.SPRITES.Atlasses.GUI], spV);
        // Entries map to the mesh's vertices by index, so the token mesh needs four vertices in
        // this corner order.
        TheToken.GetComponent<MeshFilter>().mesh.uv = theUVs;

        // - Set effect to player position if last token
        if(invItemID == Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.LAST_TOKEN[Globals.DataStoreGeneral.CurrWorldID])
            transform.position = Globals.PlayerController.PlayerInfo.CachePlayerTransform.position;
        else {
            // Other tokens appear half a unit below their puzzle chest, indexed by the ID minus
            // the world's first token ID. Only this case plays the return sound.
            transform.position = Globals.PhysBlockController.GetPuzzleChestPos(invItemID - Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.FIRST_TOKEN[Globals.DataStoreGeneral.CurrWorldID]) - new Vector2(0, 0.5f);
            Globals.SoundController.PlaySound(Consts.SFX.IDX_RETURN_TOKEN);
        }

        // - Prepare and start effect
        fadeColor = new Color(0.3372549f, 0.3372549f, 0.3372549f, 0);
        TheToken.GetComponent<MeshRenderer>().material.color = fadeColor;
        TheToken.transform.localScale = new Vector3(0.05f, 0.05f, 1);
        gameObject.SetActive(true);
        TheParticles.Play();
        particlePlaying = true;
        fadingFinished = false;
        holdStartTime = 0;
        grow = true;
    }

    void Update() {
        if(grow) {
            // Scale compounds by 1 + 2·dt each frame. At 60 fps, going from 0.05 to 1 takes about
            // 91 frames (1.5 s), by which point alpha has only reached about 0.76, so the end step
            // snaps it to 1.
            TheToken.transform.localScale *= 1 + (Time.deltaTime * 2);
            fadeColor.a += Time.deltaTime / 2;
            fadeColor.a = Mathf.Clamp01(fadeColor.a);
            TheToken.GetComponent<MeshRenderer>().material.color = fadeColor;
            if(TheToken.transform.localScale.x >= 1) {
                TheToken.transform.localScale = new Vector3(1, 1, 1);
                fadeColor.a = 1;
                TheToken.GetComponent<MeshRenderer>().material.color = fadeColor;
                grow = false;
                holdStartTime = Time.time;
            }
        } else {
            if(particlePlaying && Time.time - holdStartTime >= 2) {
                TheParticles.Stop(true, ParticleSystemStopBehavior.StopEmitting);
                particlePlaying = false;
            }

            // Alpha falls by deltaTime, so fading out takes about 1 s after the 3 s mark.
            if(!fadingFinished && Time.time - holdStartTime >= 3) {
                fadeColor.a -= Time.deltaTime;
                fadeColor.a = Mathf.Clamp01(fadeColor.a);
                TheToken.GetComponent<MeshRenderer>().material.color = fadeColor;
                if(fadeColor.a <= 0) {
                    fadeColor.a = 0;
                    TheToken.GetComponent<MeshRenderer>().material.color = fadeColor;
                    fadingFinished = true;
                }
            }
        }
        if(fadingFinished && ParticlesFinished)
            gameObject.SetActive(false);
    }
}
