/*
 * Steps frame-by-frame sprite animations for the blocks of one chunk's animated layer, swapping
 * each block's UVs through Globals.Blocks.UpdateMeshAnimUV when its interval has elapsed. The
 * component switches itself off while its renderer is off-screen or while it has nothing to play,
 * and OnBecameVisible or AddAnimation turns it back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshItemsAnimator : MonoBehaviour
{
    private class AnimationData
    {
        public int PosX;
        public int PosY;
        public int AtlasIndexStart;
        public int Tri;
        public float StartTime;
        public float AnimSpeed;
        public int CurrFrame;
        public int NumFrames;
        public bool Stopped;
    }

    public MeshRenderer theMR;

    private List<AnimationData> animations = new List<AnimationData>();
    /// <summary>
    /// Lets the first processed Update run before the renderer has been seen.
    /// </summary>
    private bool first = true;
    /// <summary>
    /// Set while time is frozen; together with prevVis it makes the timers restart after a pause or
    /// after the chunk comes back on screen.
    /// </summary>
    private bool _paused;
    private bool prevVis;

    private void Update()
    {

        if (Time.timeScale == 0f)
        {
            _paused = true;
            return;
        }

        if (theMR.isVisible || first)
        {
            int numAnims = animations.Count;
            if (numAnims == 0)
            {
                enabled = false;
                return;
            }

            first = false;
            for (int a = numAnims - 1; a >= 0; --a) //backwards so can remove as we go if need to
            {
                if (!animations[a].Stopped)
                {
                    // A restart delays the next frame by a random 0 to 0.7 seconds, so blocks that
                    // resume together do not change frames in step; a StartTime of -1 marks an
                    // animation that has never started.
                    if (_paused || !prevVis || animations[a].StartTime == -1)
                    {
                        animations[a].StartTime = Time.time + Random.Range(0f, 0.7f);
                    }

                    // Advances one frame per interval and wraps at NumFrames: with AtlasIndexStart
                    // 40 and 4 frames the sprite runs 40, 41, 42, 43, 40.
                    if (Time.time - animations[a].StartTime >= animations[a].AnimSpeed)
                    {
                        ++animations[a].CurrFrame;
                        animations[a].StartTime = Time.time;
                        if (animations[a].CurrFrame == animations[a].NumFrames)
                        {
                            animations[a].CurrFrame = 0;
                        }

                        Globals.Blocks.UpdateMeshAnimUV(animations[a].PosX,
                                                        animations[a].PosY,
                                                        animations[a].AtlasIndexStart + animations[a].CurrFrame,
                                                        (int)TILE_LAYERS.TILE_DECOR2, 0, 0,
                                                        animations[a].Tri);
                    }
                }
            }

            _paused = false;
        }
        else
        {
            // Off-screen after the first run: the component sleeps until OnBecameVisible.
            enabled = false;
        }

        prevVis = theMR.isVisible;
    }

    /// <summary>
    /// A new entry starts with StartTime -1, so its timer starts on the first Update that processes
    /// it.
    /// </summary>
    public void AddAnimation(int atlasIndexStart, int startFrame, int numFrames, int tri, int x, int y, float animSpeed)
    {
        AnimationData anim = new AnimationData();
        anim.PosX = x;
        anim.PosY = y;
        anim.AtlasIndexStart = atlasIndexStart;
        anim.NumFrames = numFrames;
        anim.Tri = tri;
        anim.StartTime = -1;
        anim.AnimSpeed = animSpeed;
        anim.CurrFrame = startFrame;

        animations.Add(anim);
        if (!enabled)
        {
            if (theMR.isVisible)
            {
                enabled = true;
            }
        }
    }

    /// <summary>
    /// Removes only the first match found, searching from the end of the list.
    /// </summary>
    public void RemoveAnimation(int x, int y)
    {
        int numAnims = animations.Count;
        for (int a = numAnims - 1; a >= 0; --a) //backwards so can remove as we go if need to
        {
            if (animations[a].PosX == x && animations[a].PosY == y)
            {
                animations[a].Stopped = true;
                animations.RemoveAt(a);

                return;
            }
        }
    }

    private void OnBecameVisible()
    {
        if (animations.Count > 0)
        {
            enabled = true;
        }
    }

    private void OnBecameInvisible()
    {
        enabled = false;
    }
}
