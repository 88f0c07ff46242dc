/*
 * Keeps a fixed pool of 16 particle objects, taken in order from this object's children, and
 * reuses them by moving them instead of creating new ones.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {
    public static GameObject[] blockParticles = new GameObject[16];
    int i;
    
    void Start() {
        foreach (Transform child in transform) {
            blockParticles[i] = child.gameObject;
            i++;
        }
    }
    
    public static int j = 1;
    
    /// <summary>
    /// Slots 1 to 15 rotate here, so the sixteenth call reuses slot 1; slot 0 is left for
    /// spawnBoomParticle.
    /// </summary>
    public static void spawnParticle(Vector3 spawnPos, float particleScale) {
		blockParticles[j].transform.localScale = new Vector3(particleScale, particleScale, particleScale);
        blockParticles[j].transform.position = spawnPos;

        j += 1;
        if (j > 15) {
            j = 1;
        }
    }
    
    public static void hideParticles() {
        for (int n = 0; n < 16; n++) {
            blockParticles[n].transform.position = new Vector3(0, -20, 0);
        }
    }
    
    public static void spawnBoomParticle(Vector3 spawnPos) {
        blockParticles[0].transform.position = spawnPos;
    }  
}
