/*
 * Pairs a spawner's start position with its end position by shared ID, in whichever order the two
 * arrive. The first call for an ID stores an entry, and the second call for that ID runs the
 * spawner's setup with both points.
 */
using System.Collections.Generic;
using UnityEngine;

public class JaxerController : MonoBehaviour
{
    private class SpawnerData
    {
        public GameObject go;
        public int jaxID;
        public Vector2 pos;
    }

    List<SpawnerData> theSpawners = new List<SpawnerData>();

    public void AddGO(GameObject go, int jaxerID, Vector2 sp)
    { // we make connections between spawners so that we can detect the proximithy of the Jaxer
        bool foundMatch = false;
        for(int i = 0; i < theSpawners.Count; i++)
        {
            if(theSpawners[i].jaxID == jaxerID)
            {
                // A match here means the stored entry came from AddEndPos, so its pos is the end
                // point and sp is the start.
                go.GetComponent<JaxerSpawner>().JaxerSetupSpawn(sp, theSpawners[i].pos);
                foundMatch = true;
                break;
            }
        }
        if(!foundMatch)
        {
            var sd = new SpawnerData();
            sd.go = go;
            sd.jaxID = jaxerID;
            sd.pos = sp;
            theSpawners.Add(sd);
        }
    }
    public void AddEndPos(int jaxerID, Vector2 ep)
    {
        bool foundMatch = false;
        for (int i = 0; i < theSpawners.Count; i++)
        {
            if (theSpawners[i].jaxID == jaxerID)
            {
                theSpawners[i].go.GetComponent<JaxerSpawner>().JaxerSetupSpawn(theSpawners[i].pos, ep);
                foundMatch = true;
                break;
            }
        }
        if (!foundMatch)
        {
            // The end position arrived first, so go stays null; a later AddGO with this ID
            // completes the pairing.
            var sd = new SpawnerData();
            sd.jaxID = jaxerID;
            sd.pos = ep;
            theSpawners.Add(sd);
        }
    }

}
