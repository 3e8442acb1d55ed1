/*
 * Records a fixture's type, ID, size and light, and counts the fixture once in the per-world stats
 * the first time it is seen. FixtureSetSeenLoad marks it seen without counting. FixtureSetSeen
 * adds to the oxygen-station count for type 0 and to the teleporter count for types 1 and 8.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;

public class FixtureController : MonoBehaviour
{
    public int FixtureType;
    public int FixtureID;
    public Vector2 FixtureSize;
    public Light FixtureLight;
    bool FixtureSeen;

    public void FixtureSetSeenLoad()
    {
        FixtureSeen = true;
    }

    public void FixtureSetSeen()
    {
        if (!FixtureSeen)
        {
            switch (FixtureType)
            {
                case 0:
                    Globals.DataStoreStats.NumOxygenStationsSeen[Globals.DataStoreGeneral.CurrWorldID]++;
                    break;
                case 1:
                    Globals.DataStoreStats.NumTeleportersSeen[Globals.DataStoreGeneral.CurrWorldID]++;
                    break;
                // Type 8 counts as a teleporter only while active, and only when the
                // secret-teleporter flag is unset or on a Terrator level. FixtureSeen is set
                // either way, so an inactive one is never counted later.
                case 8:
                    if (gameObject.activeInHierarchy)
                    {
                        if (!Globals.DataStoreGeneral.AuraSeenSecretTeleporter || Globals.DataStoreGeneral.IsTerratorLevel)
                        {
                            Globals.DataStoreStats.NumTeleportersSeen[Globals.DataStoreGeneral.CurrWorldID]++;
                            Globals.DataStoreGeneral.AuraSeenSecretTeleporter = true;
                        }
                    }
                    break;
            }
        }
        FixtureSeen = true;
    }

}
