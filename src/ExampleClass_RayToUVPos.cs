/*
 * While the left mouse button is held, casts a ray along the camera's forward direction and paints
 * the texel under the hit point black. Painting only happens when the hit object has a
 * MeshCollider and a Texture2D main texture.
 */
using UnityEngine;

public class ExampleClass_RayToUVPos : MonoBehaviour
{
    public Camera cam;  // Assign in the inspector

    void Start()
    {
        // Falls back to a Camera on the same GameObject when none is assigned in the inspector.
        if (cam == null)
        {
            cam = GetComponent<Camera>();
        }
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            RaycastHit hit;
            Ray ray = new Ray(cam.transform.position, cam.transform.forward);
            if (Physics.Raycast(ray, out hit))
            {
                Debug.DrawLine(ray.origin, hit.point);
                Renderer rend = hit.transform.GetComponent<Renderer>();
                MeshCollider meshCollider = hit.collider as MeshCollider;

                // hit.textureCoord holds real UVs only for MeshCollider hits, so other collider
                // types are skipped.
                if (rend == null || rend.sharedMaterial == null || rend.sharedMaterial.mainTexture == null || meshCollider == null)
                    return;

                // The cast yields null for textures that are not Texture2D, such as render
                // textures. That null is caught below.
                Texture2D tex = rend.material.mainTexture as Texture2D;
                Vector2 pixelUV = hit.textureCoord;
                print("UV is " + pixelUV.ToString("f2"));

                if (tex == null)
                    return;

                // Converts UV (0..1) to pixels. For example, UV (0.25, 0.5) on a 256x128 texture
                // gives pixel (64, 64).
                pixelUV.x *= tex.width;
                pixelUV.y *= tex.height;

                tex.SetPixel((int)pixelUV.x, (int)pixelUV.y, Color.black);
                // Apply uploads the changed pixel to the GPU. Without it the SetPixel change would
                // not show.
                tex.Apply();
            }
        }
    }
}
