// Stand-in for EZ GUI / SpriteManager 2: the sprite classes (SpriteRoot > SpriteBase > AutoSpriteBase, SimpleSprite,
// PackedSprite, Sprite) and SpriteText. Nothing is drawn: size, colour, hidden flag, text and anchor are kept so the
// game can read them back; UVs, materials, textures, clipping and animations are accepted and ignored.
// SpriteText widths are estimated: half the character size for narrow characters, the full size for wide ones.
using System.Text.RegularExpressions;
using UnityEngine;

public struct Rect3D
{
    public Vector3 topLeft;
    public Vector3 bottomRight;
    public Vector3 topRight;

    public Rect3D(Vector3 tl, Vector3 tr, Vector3 br)
    {
        topLeft = tl;
        topRight = tr;
        bottomRight = br;
    }
}

public class SpriteRoot : MonoBehaviour
{
    public float width;
    public float height;
    public Color color = Color.white;
    public bool hideAtStart;
    [SerializeField]
    protected bool m_hidden;
    protected Rect uvRect = new Rect(0f, 0f, 1f, 1f);
    private Rect3D clippingRect;
    private bool clipped;

    protected virtual void Awake()
    {
        if (hideAtStart)
        {
            m_hidden = true;
        }
    }

    public virtual void Start()
    {
    }

    public virtual void Hide(bool tf)
    {
        m_hidden = tf;
    }

    public bool IsHidden()
    {
        return m_hidden;
    }

    public virtual void SetSize(float w, float h)
    {
        width = w;
        height = h;
    }

    public virtual Color Color
    {
        get { return color; }
        set { SetColor(value); }
    }

    public virtual void SetColor(Color c)
    {
        color = c;
    }

    public virtual void SetUVs(Rect uv)
    {
        uvRect = uv;
    }

    public void SetLowerLeftPixel(int x, int y)
    {
    }

    public void SetLowerLeftPixel(Vector2 lowerLeft)
    {
    }

    public Rect3D ClippingRect
    {
        get { return clippingRect; }
        set
        {
            clippingRect = value;
            clipped = true;
        }
    }

    public bool Clipped
    {
        get { return clipped; }
        set { clipped = value; }
    }

    public void SetMaterial(Material m)
    {
    }

    public void SetTexture(Texture t)
    {
    }
}

public class SimpleSprite : SpriteRoot
{
}

public class SpriteBase : SpriteRoot
{
    protected bool animating;

    public virtual void StopAnim()
    {
        animating = false;
    }
}

public class UVAnimation
{
    public float framerate = 15f;
}

public class AutoSpriteBase : SpriteBase
{
    protected int curAnimIndex;

    public virtual void PlayAnim(int index)
    {
        curAnimIndex = index;
        animating = true;
    }

    /// <summary>
    /// The name is ignored here: animating turns true and curAnimIndex keeps its old value, whereas
    /// SpriteManager 2 looks up and plays the animation that has this name.
    /// </summary>
    public virtual void PlayAnim(string name)
    {
        animating = true;
    }

    public virtual void SetState(int index)
    {
        curAnimIndex = index;
    }
}

public class PackedSprite : AutoSpriteBase
{
}

public class SpriteMesh
{
    public void Init()
    {
    }
}

// The SpriteManager 2 sprite.
public class Sprite : AutoSpriteBase
{
    public UVAnimation[] animations = { new UVAnimation() };
    public SpriteMesh spriteMesh = new SpriteMesh();
    private bool managed;

    public bool Managed
    {
        get { return managed; }
        set { managed = value; }
    }
}

public class SpriteText : MonoBehaviour
{
    public enum Anchor_Pos
    {
        Upper_Left,
        Upper_Center,
        Upper_Right,
        Middle_Left,
        Middle_Center,
        Middle_Right,
        Lower_Left,
        Lower_Center,
        Lower_Right
    }

    public enum Alignment_Type
    {
        Left,
        Center,
        Right
    }

    private static readonly Regex ColorTag = new Regex(@"\[#[0-9A-Fa-f]{6,8}\]");

    public string text = "";
    public float characterSize = 16f;
    public float lineSpacing = 1.1f;
    public Anchor_Pos anchor = Anchor_Pos.Upper_Left;
    public Alignment_Type alignment = Alignment_Type.Left;
    public Color color = Color.white;
    public float maxWidth;
    public bool multiline = true;
    public bool hideAtStart;
    [SerializeField]
    private bool hidden;

    protected virtual void Awake()
    {
        if (hideAtStart)
        {
            hidden = true;
        }
    }

    public string Text
    {
        get { return text; }
        set { text = value ?? ""; }
    }

    public Color Color
    {
        get { return color; }
        set { color = value; }
    }

    public void SetColor(Color c)
    {
        color = c;
    }

    public void Hide(bool tf)
    {
        hidden = tf;
    }

    public bool IsHidden()
    {
        return hidden;
    }

    public Anchor_Pos Anchor
    {
        get { return anchor; }
        set { anchor = value; }
    }

    public void SetAnchor(Anchor_Pos a)
    {
        anchor = a;
    }

    public Alignment_Type Alignment
    {
        get { return alignment; }
        set { alignment = value; }
    }

    public void SetAlignment(Alignment_Type a)
    {
        alignment = a;
    }

    public void SetCharacterSize(float size)
    {
        characterSize = size;
    }

    public float GetWidth(string s)
    {
        float widest = 0f;
        foreach (var line in ColorTag.Replace(s ?? "", "").Split('\n'))
        {
            float w = 0f;
            foreach (var c in line)
            {
                w += (c < 0x100 ? 0.5f : 1f) * characterSize;
            }
            widest = Mathf.Max(widest, w);
        }
        return widest;
    }

    public float TotalWidth
    {
        get { return GetWidth(text); }
    }

    public float TotalHeight
    {
        get { return text.Split('\n').Length * characterSize * lineSpacing; }
    }

    public Vector2 BottomRight
    {
        get { return Corner(); }
    }

    // Local bottom-right corner of the text block for its anchor.
    private Vector2 Corner()
    {
        float w = TotalWidth, h = TotalHeight;
        int column = (int)anchor % 3, row = (int)anchor / 3;
        float left = column == 0 ? 0f : (column == 1 ? -w / 2f : -w);
        float top = row == 0 ? 0f : (row == 1 ? h / 2f : h);
        return new Vector2(left + w, top - h);
    }
}
