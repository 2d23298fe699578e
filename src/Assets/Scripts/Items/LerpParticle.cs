using UnityEngine;

public class LerpParticle
{
    ParticleSystem particleSystem;
    float startSizeMultiplier;

    public LerpParticle(ParticleSystem particleSystem)
    {
        this.particleSystem = particleSystem;
        startSizeMultiplier = particleSystem.main.startSizeMultiplier;
    }

    // 0: no fire, 1: the fire as set in the scene
    public void Lerp(float t)
    {
        var main = particleSystem.main;
        main.startSizeMultiplier = startSizeMultiplier * t;
    }
}
