/*
 * Scene references to a ball surface's mesh and particles for BallController.
 */
using UnityEngine;

public class BallObjectHolder : MonoBehaviour
{
    public GameObject ballMesh;

    public ParticleSystem lightningParticle;

    public ParticleSystem ballOrbParticle;
}
