/*
 * Draws one map tile sprite with an optional label badge, and keeps both in step with tile data
 * passed in by the owning MapWholeView. Awake caches the sprite, the label parts and six
 * materials, then ClearTile leaves the tile inactive in its loading look. SetTile later
 * reactivates the tile, picks its UVs, relation tint and material, and fills the label for the
 * current TileDisplayMode. It also places the tile through the parent's coordinate transformer.
 * SetBlinkFrame layers a blink animation over that state and reads the _setIt flag that
 * SetLoadingTile maintains.
 */
using UnityEngine;

using FennoRo.Constant;

public class MapTileView : MonoBehaviour {
  /// <summary>
  /// Must be assigned before SetTile, because Coordinate reads Parent on every call.
  /// </summary>
  internal MapWholeView Parent { get; set; }
  FennoRo.Map.CoordinateTransformer Coordinate { get { return Parent.Coordinate; } }

  static readonly Color loadingTileColor = new Color (0.7f, 0.7f, 0.7f, 1f);
  static readonly Color defaultColor = new Color (1f, 1f, 1f, 1f);
  static readonly Color npcPowerColor = new Color (1f, 0.16f, 0f, 1f);
  static readonly Color defaultMaterialColor = new Color (0.5f, 0.5f, 0.5f, 1f);
  /// <summary>
  /// Subtracted from a relation colour when same-alliance tiles blink; its alpha is 0, so opacity
  /// is unchanged.
  /// </summary>
  static readonly Color allianceGroupDeltaColor = new Color (0.12f, 0.12f, 0.12f, 0f);

  /// <summary>
  /// Added to the base of 3 in SetElementType, so NPC power badges use border index 9.
  /// </summary>
  private const int npcPowerLabelIndex = 6;
    private const string MapTileAnimationName = "MapTileBlinker";

  public float imageSize { get; set; }
    [SerializeField]
    GameObject tileLabelObject;
    [SerializeField]
    SpriteText _labelText;
    exSpriteBorder _labelSprite;
    exGUIBorder _labelBorder;
    exAtlas _labelAtlas;
    /// <summary>
    /// Set on each SetTile from the parity of x; SetLabel uses it to choose how high a name badge
    /// sits.
    /// </summary>
    bool isEvenCoordinateX;

    SimpleSprite _tileSprite;

    Material mapTilesLoading;
    Material mapTilesOwn;
    Material mapTilesNatural;
    Material mapTilesEnemy;
    Material mapTilesAlliance;
    Material mapTilesNonAggression;
    
    /// <summary>
    /// True while the tile shows the loading look; SetBlinkFrame reads it so that stopping a blink
    /// does not repaint a loading tile with relation colours.
    /// </summary>
    bool _setIt;


    /// <summary>
    /// Relation tints come from the inspector; GetRelationColor maps relation types onto them.
    /// </summary>
    [SerializeField]
    Color tileOwnColor = new Color();
    [SerializeField]
    Color tileEnemyColor= new Color();   
    [SerializeField]
    Color tileAllianceColor= new Color();   
    [SerializeField]
    Color tileNonAggressionColor= new Color();
    [SerializeField]
    Color tileNaturalColor= new Color();

    void Awake()
    {

		InitTile ();

        this._tileSprite = GetComponent<SimpleSprite>();

        _labelSprite = tileLabelObject.GetComponent<exSpriteBorder>();
        _labelText = tileLabelObject.GetComponentInChildren<SpriteText>();
        _labelBorder = _labelSprite.guiBorder;
        _labelAtlas = _labelSprite.atlas;

        // Resources.Load with "as Material" leaves a field null if the asset is missing or is not
        // a Material.
        mapTilesLoading = Resources.Load("Map/Materials/MapTilesLoading") as Material;
        mapTilesNatural = Resources.Load("Map/Materials/MapTilesNatural") as Material;
        mapTilesOwn = Resources.Load("Map/Materials/MapTilesOwn") as Material;
        mapTilesEnemy = Resources.Load("Map/Materials/MapTilesEnemy") as Material;
        mapTilesAlliance = Resources.Load("Map/Materials/MapTilesAlliance") as Material;
        mapTilesNonAggression = Resources.Load("Map/Materials/MapTilesNonAggression") as Material;

        // Must come last, because SetLoadingTile inside ClearTile uses both _tileSprite and the
        // loading and natural materials cached above.
        ClearTile();
    }

    public void ClearTile()
    {
        SetLoadingTile(true);

        gameObject.SetActiveRecursively(false);

        // Replaces the loading material with the natural one, while the grey loading tint set just
        // above stays.
        ResetRelation();
        DisableLabel();
        ResetLabel();
        DisableBlinkFrame();
    }

    public void SetTile(int x, int y, FennoRo.Map.MapTileData data, TileDisplayMode state)
    {
        gameObject.SetActiveRecursively(true);

        Vector2 of = Coordinate.Convert(x, y);
        isEvenCoordinateX = (x % 2 == 0);

        // For tiles with detail, SetRelationType below overwrites this tint and material.
        SetLoadingTile(!data.IsLoaded);

        if (data.Detail != null) {

              _tileSprite.SetUVs (FennoRo.Views.MapTileViewModel.GetSpritePosition (data));

              FennoRo.Map.RelationType type = (FennoRo.Map.RelationType)data.Detail.RelationType.Value;
              SetRelationType (type);

              FennoRo.RPC.SimpleVillage village = data.Detail.Village;
              // A village that is not MagicSt and whose raw relation value is not 4 gets a name
              // label. Otherwise the badge shows power, preferring the village's NPC power (red
              // text, border 9) over the tile's own power.
              if (village.VillageType != Constants.VillageTypeMagicSt && data.Detail.RelationType != 4) {
                   SetNameType (type);
                   SetNameLabel (village, state);
              } else if (village.NpcPower.HasValue)  {
              SetPowerLabel (state, village.NpcPower.Value);
              SetElementType (npcPowerLabelIndex);
              _labelText.SetColor (npcPowerColor);
          } else {
              SetPowerLabel (state, data.TilePower);
              SetElementType ((int)data.TileElement);
           }

       } else {
            
                    // Without detail, OutlineID -1 draws the block sprite and leaves the label as
                    // it was. Any other id gets the resource sprite and an element border, plus a
                    // power label once the tile is loaded.
                    if (data.OutlineID == -1) {
                        SetTileBlock ();
                    } else {
                        SetTileSprite (data);
                SetElementType ((int)data.TileElement);            
                        if (data.IsLoaded)
                            SetPowerLabel (state, data.TilePower);
        }
          }

        // Depth grows with y: of.y 0 gives z 1.001, and of.y 100 gives z 1.101.
        Vector3 localPos = new Vector3(of.x, of.y, (of.y + 1001f) * 0.001f);
        transform.localPosition = localPos;
    }

    public void SetLoadingTile(bool setIt)
    {
        _setIt = setIt;
        renderer.material = setIt ? mapTilesLoading : mapTilesNatural;
        SetTileColor(setIt ? loadingTileColor : defaultColor);
    }

    void SetTileColor(Color c)
    {
        _tileSprite.SetColor(c);
    }
	void InitTile()
	{
		this.imageSize = GetComponent<SimpleSprite> ().height;
	}
    void SetTileSprite(FennoRo.Map.MapTileData data)
    {
        _tileSprite.SetUVs(FennoRo.Views.MapTileViewModel.GetSpritePosition(data));
        SetLoadingTile(!data.IsLoaded);
    }

    void SetTileBlock()
    {
        _tileSprite.SetUVs(FennoRo.Views.MapTileViewModel.BlockSpritePosition);
    }

    void EnableLabel()
    {
      tileLabelObject.SetActiveRecursively (true);
      _labelSprite.enabled = true;
    }

    void DisableLabel()
    {
        tileLabelObject.SetActiveRecursively(false);
        _labelSprite.enabled = false;
    }

    void ResetLabel()
    {
        _labelText.color = defaultColor;
        _labelText.Text = string.Empty;
    }

    /// <summary>
    /// A name badge stretches with its text: a TotalWidth of 40 gives (40 + 6) * 2.46 = 113.16. It
    /// is raised 8 on even x columns and 18.5 on odd ones. A power badge is fixed at width 32 and
    /// raised 2.
    /// </summary>
    void SetLabel(string text, bool isPowerLabel)
    {
        _labelText.Text = text;

        if (!isPowerLabel)
        {
            _labelSprite.width = (_labelText.TotalWidth + 6f)*2.46f;
            float offset = (isEvenCoordinateX) ? 8f : 18.5f;
            _labelSprite.transform.localPosition = new Vector3(0f, offset, -1f);
        }
        else
        {
            _labelSprite.width = 32f;
            _labelSprite.transform.localPosition = new Vector3(0f, 2f, -1f);
        }
    }

    /// <summary>
    /// Borders 0 to 3 follow the relation; NPC keeps whatever border was already set.
    /// </summary>
    void SetNameType(FennoRo.Map.RelationType type)
    {
        switch (type)
        {
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_OWN:
                _labelSprite.SetBorder(_labelBorder, _labelAtlas, 0);
                break;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_ALLIANCE:
                _labelSprite.SetBorder(_labelBorder, _labelAtlas, 1);
                break;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_NONAGGRESSION:
                _labelSprite.SetBorder(_labelBorder, _labelAtlas, 2);
                break;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_ENEMY:
                _labelSprite.SetBorder(_labelBorder, _labelAtlas, 3);
                break;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_NPC:
                break;

        }
    }

    /// <summary>
    /// A display mode not listed here leaves the label untouched.
    /// </summary>
    void SetNameLabel(FennoRo.RPC.SimpleVillage village, TileDisplayMode state)
    {
        switch (state)
        {
            case TileDisplayMode.SHOW_VILLAGE_NAME:
                EnableLabel();
                SetLabel(village.VillageName, false);
                break;

            case TileDisplayMode.SHOW_ALLIANCE_NAME:
                EnableLabel();
                SetLabel(village.Alliance.AllianceName, false);
                break;

            case TileDisplayMode.SHOW_EMPTY_TILE_DETAIL:
                DisableLabel();
                break;
        }
    }

    /// <summary>
    /// Element borders start at index 3, so element 2 gives border 5.
    /// </summary>
    void SetElementType(int element)
    {
        int SPRITE_INDEX_BASE_ELEMENT = 3;

        int elementType = element + SPRITE_INDEX_BASE_ELEMENT;

        _labelSprite.SetBorder(_labelBorder, _labelAtlas, elementType);
    }

    /// <summary>
    /// In the two name modes the power badge is hidden; only SHOW_EMPTY_TILE_DETAIL shows the
    /// number.
    /// </summary>
    void SetPowerLabel(TileDisplayMode state, int power)
    {
        switch (state)
        {
            case TileDisplayMode.SHOW_VILLAGE_NAME:
            case TileDisplayMode.SHOW_ALLIANCE_NAME:
                DisableLabel();
                break;

            case TileDisplayMode.SHOW_EMPTY_TILE_DETAIL:
                EnableLabel();
                SetLabel(power.ToString(), true);
                break;
        }
    }

    void ResetRelation()
    {
        renderer.material = mapTilesNatural;
    }

    void SetRelationType(FennoRo.Map.RelationType type)
    {
        SetTileColor(GetRelationColor(type));
        renderer.material = GetRelationMaterial(type);
    }

    #region Blink

    void DisableBlinkFrame()
    {
        ClearBlink();
    }

    public void SetBlinkFrame(bool isBlink, bool isSameAlliance, FennoRo.Map.RelationType type)
    {
        if (isBlink)
        {

            GetComponent<Animation>().Play();

            // The phase comes from global time, so all blinking tiles run in step: Time.time 7.5
            // with a 2-second clip starts at 1.5.
            float normalizedTime = Time.time % GetComponent<Animation>().clip.length;
            if (isSameAlliance)
            {
                animation[MapTileAnimationName].time = normalizedTime;
                // Same-alliance tiles blink with a darker tint: (1, 0.5, 0.5, 1) minus the delta
                // gives (0.88, 0.38, 0.38, 1).
                SetTileColor(GetRelationColor(type) - allianceGroupDeltaColor);
            }
            else
            {
                animation[MapTileAnimationName].time = normalizedTime;
                SetTileColor(defaultColor);
            }
        }
        else
        {
            GetComponent<Animation>().Stop();
            // On stop, only a loaded tile gets its material colour and relation tint back; a
            // loading tile keeps its grey.
            if (!_setIt)
            {
                renderer.material.SetColor("_Color", defaultMaterialColor);
                SetTileColor(GetRelationColor(type));
            }
        }
    }

    /// <summary>
    /// Unlike SetBlinkFrame, this resets the material _Color whether or not the tile is loading.
    /// </summary>
    void ClearBlink()
    {
        GetComponent<Animation>().Stop();
        renderer.material.SetColor("_Color", defaultMaterialColor);
    }

    #endregion

    #region Misc

    /// <summary>
    /// Types outside the five cases fall back to tileNaturalColor; GetRelationMaterial below
    /// mirrors this with mapTilesNatural.
    /// </summary>
    private Color GetRelationColor(FennoRo.Map.RelationType type)
    {
        switch(type)
        {
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_OWN: return tileOwnColor;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_ALLIANCE: return tileAllianceColor;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_NONAGGRESSION: return tileNonAggressionColor;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_NPC: return tileNaturalColor;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_ENEMY: return tileEnemyColor;           
        }
            return tileNaturalColor;
    }

    private Material GetRelationMaterial(FennoRo.Map.RelationType type)
    {
        switch (type)
        {
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_OWN: return mapTilesOwn;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_ALLIANCE: return mapTilesAlliance;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_NONAGGRESSION: return mapTilesNonAggression;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_NPC: return mapTilesNatural;
            case FennoRo.Map.RelationType.CODE_MAP_RELATION_TYPE_ENEMY: return mapTilesEnemy;
        }
        return mapTilesNatural;
    }

    #endregion

}
