/*
 * Runs short per-frame effects from a pool of reusable state records instead of starting
 * coroutines; NonAllocCoroutineUpdate is meant to be called each frame to step every running
 * record.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class NonAllocCoroutines : MonoBehaviour
{
    private class FlashItData
    {
        public static int lastIdx;

        public bool running;
        public float alpha;
        public int dir;
        public MeshRenderer theMesh;
    }

    private class CoroutinesData
    {
    }

    private List<CoroutinesData> NonAllocCoroutinesList = new List<CoroutinesData>(50);
    private List<FlashItData> flashItList = new List<FlashItData>(50);  

    public void NonAllocCoroutineUpdate()
    {
        for (int i = 0; i < flashItList.Count; ++i)
        {
            if (flashItList[i].running)
            {
                Routine_FlashIt(i);
            }
        }
    }

    /// <summary>
    /// Searches round-robin from the static lastIdx, which all instances share, for an idle record,
    /// and appends a new one after checking every record. With 3 records all running, the call gets
    /// index 3. The chosen record then restarts with alpha 0 and dir 1.
    /// </summary>
    public void NonAllocCoroutineRunFalshIt(MeshRenderer meshR)
    {
        int tries = 0;
        while (flashItList[FlashItData.lastIdx].running)
        {
            ++FlashItData.lastIdx;
            if (FlashItData.lastIdx >= flashItList.Count)
            {
                FlashItData.lastIdx = 0;
            }
            if (++tries >= flashItList.Count)
            {
                flashItList.Add(new FlashItData());
                FlashItData.lastIdx = flashItList.Count - 1;
                break;
            }
        }

        flashItList[FlashItData.lastIdx].running = true;
        flashItList[FlashItData.lastIdx].alpha = 0;
        flashItList[FlashItData.lastIdx].dir = 1;
        flashItList[FlashItData.lastIdx].theMesh = meshR;
    }

    private void Routine_FlashIt(int idx)
    {
    }
}
