using UnityEngine;

[ExecuteInEditMode]
public class CubeRender : MonoBehaviour {
    private void Start() {
        Mesh mesh = transform.GetComponent<MeshFilter>().mesh;
        Vector2[] UV = mesh.uv;
        for (int i = 0; i < UV.Length; i++) {
            UV[i] = Vector2.zero;
        }
        float adjective0 = 0.001650165f;
        float adjective1 = 0.0024752475f;

        UV[3] = new Vector2(0f + adjective0, 1f - adjective1);
        UV[2] = new Vector2(+0.33333334f - adjective0, 1f - adjective1);
        UV[1] = new Vector2(0f + adjective0, 0.5f + adjective1);
        UV[0] = new Vector2(+0.33333334f - adjective0, 0.5f + adjective1);

        UV[4] = new Vector2(0.66666670f + adjective0, 1f - adjective1);
        UV[8] = new Vector2(1f - adjective0, 1f - adjective1);
        UV[5] = new Vector2(0.66666670f + adjective0, 0.5f + adjective1);
        UV[9] = new Vector2(1f - adjective0, 0.5f + adjective1);

        UV[10] = new Vector2(0.33333334f + adjective0, 1f - adjective1);
        UV[11] = new Vector2(0.66666670f - adjective0, 1f - adjective1);
        UV[6] = new Vector2(0.33333334f + adjective0, 0.5f + adjective1);
        UV[7] = new Vector2(0.66666670f - adjective0, 0.5f + adjective1);

        UV[15] = new Vector2(0f + adjective0, 0.5f - adjective1);
        UV[14] = new Vector2(+0.33333334f - adjective0, 0.5f - adjective1);
        UV[12] = new Vector2(0f + adjective0, 0f + (adjective1));
        UV[13] = new Vector2(+0.33333334f - adjective0, 0f + (adjective1));

        UV[18] = new Vector2(0.33333334f + adjective0, 0.5f - adjective1);
        UV[17] = new Vector2(0.66666670f - adjective0, 0.5f - adjective1);
        UV[19] = new Vector2(0.33333334f + adjective0, 0f + (adjective1));
        UV[16] = new Vector2(0.66666670f - adjective0, 0f + (adjective1));

        UV[22] = new Vector2(0.66666670f + adjective0, 0.5f - adjective1);
        UV[21] = new Vector2(1f - adjective0, 0.5f - adjective1);
        UV[20] = new Vector2(1f - adjective0, 0f + (adjective1));
        UV[23] = new Vector2(0.66666670f + adjective0, 0f + (adjective1));
        transform.GetComponent<MeshFilter>().mesh.uv = UV;

    }
}
