/*
 * declickAll raises the static onDeclick event for every subscriber; nothing happens when there
 * are none.
 */
using UnityEngine;

public class WordEventManager : MonoBehaviour {
    public delegate void Declick();
    public static event Declick onDeclick;
    
    void Start() {
    }
    
    void Update() {
    }
    
    public static void declickAll() {
        if (onDeclick != null) {
            onDeclick();
        }
    }
}
