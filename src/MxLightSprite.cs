using UnityEngine;

/// <summary>
/// One of the 40 bulbs around the slot machine: where it is drawn and its texture.
/// </summary>
public class MxLightSprite
{
    public Rect rect;
    public Texture2D texture;
    public MxLightSprite(Rect p_rect, Texture2D p_texture)
    {
        this.rect = p_rect;
        this.texture = p_texture;
    }
}
