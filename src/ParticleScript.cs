/*
 * Starts both crash particle systems together when crashParticleEmitter is called.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour {
    public ParticleSystem crashParticle, crashFireParticle;

    public void crashParticleEmitter() {
        crashParticle.Play();
        crashFireParticle.Play();
    }
}
