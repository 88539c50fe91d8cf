/*
 * MxSpinTextures groups a rect, an id and a texture; MxUtils gives a screen scale factor relative
 * to a 768-pixel short side and turns a vector into degrees.
 */
using UnityEngine;

public class MxSpinTextures
{
    public Rect rect;
    public int id;
    public Texture2D texture;
    public MxSpinTextures(Rect p_rect, int p_id, Texture2D p_texture)
    {
        this.rect = p_rect;
        this.id = p_id;
        this.texture = p_texture;
    }
}

public class MxUtils
{
    static bool m_isSetScreen;
    static float m_screenRatio;
    /// <summary>
    /// Divides the shorter screen side by 768: a 1920x1080 screen gives 1080/768 = 1.40625; a
    /// square screen takes the width branch.
    /// </summary>
    public static float ScreenRatio
    {
        get
        {
            if (!m_isSetScreen)
            {
                if (Screen.width > Screen.height)
                {
                    m_screenRatio = Screen.height / 768f;
                }
                else
                {
                    m_screenRatio = Screen.width / 768f;
                }
            }
            return m_screenRatio;
        }
    }

    /// <summary>
    /// Vector2 에서 Angle 을 Get 함.
    /// </summary>
    public static float Vector2Angle(Vector2 p_v)
    {
        // Atan2 yields -180 to 180 degrees; adding 360 to negatives maps the result into 0 to 360,
        // so (0, -1) gives 270 rather than -90.
        float _angle = Mathf.Atan2(p_v.y, p_v.x) * Mathf.Rad2Deg;
        if (_angle < 0)
        {
            _angle += 360;
        }
        return _angle;
    }
}
