/*
 * Selects a digit on a texture strip by moving this object's mesh UVs horizontally. Start copies
 * the original UVs, and ShiftMesh rebuilds each UV from that copy plus xOffset times OFFSET.
 */
using UnityEngine;

public class popScoreDigit : MonoBehaviour {
    private Vector2[] uvs1;
    private Vector2[] defaultUVs1;
    private Mesh mesh1;
    private float OFFSET = 0.05859375f;
    // Use this for initialization
    void Start () {
        MeshFilter mf = (MeshFilter) gameObject.GetComponent(typeof(MeshFilter));
        mesh1 = mf.mesh;
        uvs1 = mesh1.uv;
        defaultUVs1 = new Vector2[uvs1.Length];
 
        for(int i = 0; i<uvs1.Length;i++){
            defaultUVs1[i] = new Vector2(uvs1[i].x, uvs1[i].y);
        }
    }
 
    public void ShiftMesh(float xOffset) {
        for(int i = 0; i<uvs1.Length;i++) {
           // Each shift starts again from the stored default UVs, so offsets are absolute, not
           // cumulative. For example, calling ShiftMesh(3) twice still moves the UVs by 3 ×
           // OFFSET.
           uvs1[i] = new Vector2(defaultUVs1[i].x, defaultUVs1[i].y);
           uvs1[i] = new Vector2(uvs1[i].x + (xOffset * OFFSET), uvs1[i].y);
        }
        // The changed array has to be written back to the mesh for the new UVs to take effect.
        mesh1.uv = uvs1;
    }
}
