using UnityEngine;

/// <summary>
/// This class only holds the list and sets no sort order itself.
/// </summary>
public class GraveParticles : MonoBehaviour
{
    //manually set particle sort order
    public ParticleSystem[] ParticlesThatNeedSortOrders;
}
