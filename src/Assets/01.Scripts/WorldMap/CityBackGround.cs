/*
 * Sets the city background from a map tile's village data. Awake scales the base and panel layers
 * by ViewScale and keeps the base layer's starting material. SetCityPanel swaps in a material and
 * UV rect chosen by pattern id and level, and Clear puts the kept material back.
 */
using FennoRo;
using FennoRo.Map;
using UnityEngine;

public class CityBackGround : MonoBehaviour
{
    private const float ViewScale = 0.804f;

    [SerializeField]
    private GameObject baseLayer;
    [SerializeField]
    private GameObject panels;

    private Material baseMaterial;

    private void Awake()
    {
        // Kept so Clear can restore it after SetCityPanel has replaced the base layer's material.
        this.baseMaterial = this.baseLayer.renderer.material;
        this.baseLayer.transform.localScale = new Vector3(ViewScale, ViewScale, 1);
        this.panels.transform.localScale = new Vector3(ViewScale, ViewScale, 1);
    }

    public void SetCityPanel(MapTileData tile, bool isDarkCastle)
    {
        var mapTilePatternId = 0;
        var mapTileLevel = 1;

        // A tile without Detail, or with village type 3, keeps pattern 0 and level 1.
        if (tile.Detail != null && tile.Detail.Village.VillageType != 3)
        {
            mapTilePatternId = tile.Detail.Village.BackgroundId;
            mapTileLevel = tile.Detail.Village.BackgroundLevel;
        }

        if (isDarkCastle)
        {
            // Dark castles use the pattern two ids up, so pattern 0 becomes 2 and pattern 1
            // becomes 3.
            mapTilePatternId += 2;
        }

        Rect? uv = null;
        var spritePath = VillagePanelPatternAsset.GetMapPanelPatternAssetName(mapTilePatternId, mapTileLevel, out uv);

        if (!string.IsNullOrEmpty(spritePath))
        {
            var bg = this.baseLayer.GetComponent<SimpleSprite>();

            this.baseLayer.renderer.material = Resources.Load(spritePath) as Material;
            bg.SetUVs(uv.Value);
        }
        else
        {
            this.Clear();
        }
    }

    public void Clear()
    {
        this.baseLayer.renderer.material = this.baseMaterial;
    }

}
