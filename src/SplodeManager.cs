/*
 * Pools 40 explosion objects from this object's children and hands them out in turn, wrapping from
 * index 39 back to 0.
 */
using UnityEngine;

public class SplodeManager : MonoBehaviour {
    public static GameObject[] blockSplodes = new GameObject[40];
    int i;
    
    void Start() {
        foreach (Transform child in transform) {
            blockSplodes[i] = child.gameObject;
            i++;
        }
    }
    
    public static int j = 0;
    
    public static void spawnSplode(Vector3 spawnPos, string splodeColor) {
        blockSplodes[j].transform.position = spawnPos;
        
        // The chosen object's blockSplode component is given the color and started.
        blockSplode BS = blockSplodes[j].GetComponent("blockSplode") as blockSplode;
        BS.startSplode(splodeColor);
        
        j += 1;
        if (j > 39) {
            j = 0;
        }
    }
}
