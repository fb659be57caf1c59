// Stand-in for ex2D (the 2D sprite kit, global namespace): exSpriteBorder with its size, colour, GUI border and
// atlas, exSoftClip with its size, and the asset types exGUIBorder and exAtlas. Nothing is drawn; values are kept.
using System.Collections.Generic;
using UnityEngine;

public class exAtlas : ScriptableObject
{
}

public class exGUIBorder : ScriptableObject
{
}

public class exPlane : MonoBehaviour
{
    protected float m_width;
    protected float m_height;

    public virtual float width
    {
        get { return m_width; }
        set { m_width = value; }
    }

    public virtual float height
    {
        get { return m_height; }
        set { m_height = value; }
    }
}

public class exSpriteBase : exPlane
{
    protected Color m_color = Color.white;

    public Color color
    {
        get { return m_color; }
        set { m_color = value; }
    }
}

public class exSpriteBorder : exSpriteBase
{
    private exGUIBorder m_guiBorder;
    private exAtlas m_atlas;
    private int m_index = -1;

    public exGUIBorder guiBorder
    {
        get { return m_guiBorder; }
    }

    public exAtlas atlas
    {
        get { return m_atlas; }
    }

    public int index
    {
        get { return m_index; }
    }

    public void SetBorder(exGUIBorder guiBorder, exAtlas atlas, int index)
    {
        m_guiBorder = guiBorder;
        m_atlas = atlas;
        m_index = index;
    }
}

public class exSoftClip : exPlane
{
    public List<exPlane> planes = new List<exPlane>();

    public void UpdateClipList()
    {
    }
}
