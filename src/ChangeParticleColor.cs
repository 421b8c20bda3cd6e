/*
 * Holds a rectangle and a texture in serialized private fields hidden from the Inspector, exposed
 * through read-write properties.
 */
using UnityEngine;

public class ChangeParticleColor : MonoBehaviour {
    [HideInInspector]
    [SerializeField]
    Rect pRectValue;
    public Rect mRectValue { get { return this.pRectValue; } set { this.pRectValue = value; } }

    [HideInInspector]
    [SerializeField]
    Texture pTexture;
    public Texture texture { get { return this.pTexture; } set { this.pTexture = value; } }
}
