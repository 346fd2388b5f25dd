// Stand-in for the tk2d 2D toolkit (sprites, tiled sprites, text meshes, its camera): only what the
// scripts in src/ call. Not tk2d's code; nothing is drawn, each keeps what a player would see. A sprite
// or text sits on a GameObject that also holds its Renderer.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public string spriteName;
    public void SetSprite(string name) => spriteName = name;
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTiledSprite : tk2dBaseSprite
{
    public Vector2 dimensions;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public Color color2 = Color.white;
    public void Init() { }
}

/// <summary>The tk2d camera over the engine's orthographic Camera on the same object.</summary>
public class tk2dCamera : MonoBehaviour
{
    public Camera ScreenCamera => GetComponent<Camera>();
}
