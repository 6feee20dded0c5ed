/*
 * Declares a particle buffer and a target Transform, and has no methods.
 */
using UnityEngine;

public class ParticleMove : MonoBehaviour
{

    public ParticleSystem.Particle[] particles;
    public Transform target;
}
