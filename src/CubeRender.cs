/*
 * Rewrites the UV coordinates of the attached cube mesh once at start, so each face samples one
 * cell of a texture split into three columns and two rows. Every UV is first zeroed. Then indices
 * 0 to 23, four per face, get the corners of their cell, pulled inward by a small horizontal and
 * vertical inset. The array is then written back to the mesh filter's mesh.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CubeRender : MonoBehaviour {
    private void Start() {
        Mesh mesh = transform.GetComponent<MeshFilter>().mesh;
        Vector2[] UV = mesh.uv;
        // Zeroing first means any vertex past index 23 samples the texture's lower-left corner
        // instead of keeping its old mapping.
        for (int i = 0; i < UV.Length; i++) {
            UV[i] = Vector2.zero;
        }
        float insetU = 0.001650165f;
        float insetV = 0.0024752475f;

        // Top row, left cell: u spans 0 to one third and v spans 0.5 to 1, each edge shrunk by the
        // inset, so u runs from 0.00165 to about 0.33168.
        UV[3] = new Vector2(0f + insetU, 1f - insetV);
        UV[2] = new Vector2(+0.33333334f - insetU, 1f - insetV);
        UV[1] = new Vector2(0f + insetU, 0.5f + insetV);
        UV[0] = new Vector2(+0.33333334f - insetU, 0.5f + insetV);

        UV[4] = new Vector2(0.66666670f + insetU, 1f - insetV);
        UV[8] = new Vector2(1f - insetU, 1f - insetV);
        UV[5] = new Vector2(0.66666670f + insetU, 0.5f + insetV);
        UV[9] = new Vector2(1f - insetU, 0.5f + insetV);

        UV[10] = new Vector2(0.33333334f + insetU, 1f - insetV);
        UV[11] = new Vector2(0.66666670f - insetU, 1f - insetV);
        UV[6] = new Vector2(0.33333334f + insetU, 0.5f + insetV);
        UV[7] = new Vector2(0.66666670f - insetU, 0.5f + insetV);

        // Bottom row cells use v from 0 to 0.5. The inset is added at 0 and subtracted at 0.5, so
        // this row never shares an edge with the top row.
        UV[15] = new Vector2(0f + insetU, 0.5f - insetV);
        UV[14] = new Vector2(+0.33333334f - insetU, 0.5f - insetV);
        UV[12] = new Vector2(0f + insetU, 0f + (insetV));
        UV[13] = new Vector2(+0.33333334f - insetU, 0f + (insetV));

        UV[18] = new Vector2(0.33333334f + insetU, 0.5f - insetV);
        UV[17] = new Vector2(0.66666670f - insetU, 0.5f - insetV);
        UV[19] = new Vector2(0.33333334f + insetU, 0f + (insetV));
        UV[16] = new Vector2(0.66666670f - insetU, 0f + (insetV));

        UV[22] = new Vector2(0.66666670f + insetU, 0.5f - insetV);
        UV[21] = new Vector2(1f - insetU, 0.5f - insetV);
        UV[20] = new Vector2(1f - insetU, 0f + (insetV));
        UV[23] = new Vector2(0.66666670f + insetU, 0f + (insetV));
        // Edits to the local array only take effect once it is assigned back to the mesh.
        transform.GetComponent<MeshFilter>().mesh.uv = UV;

    }
}
