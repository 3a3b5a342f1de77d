using UnityEngine;

/// <summary>
/// Holds serialized references to game objects and textures; it has no behaviour of its own.
/// </summary>
public class ResourceIniter : MonoBehaviour
{
    public GameObject[] gameObjects;
    public Texture2D[] textures;
}
