/*
 * Keeps PlatfromController's breakParticleCounter in step with break effects: adds one on enable,
 * removes one on destroy.
 */
using UnityEngine;

public class BreakParticleCount : MonoBehaviour
{
    void OnEnable()
    {
        PlatfromController._instance.breakParticleCounter += 1;
    }

    void OnDestroy()
    {
        PlatfromController._instance.breakParticleCounter -= 1;
    }
}
