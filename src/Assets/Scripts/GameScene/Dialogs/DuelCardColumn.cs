/*
 * Shows one card in a duel report: its name, an HP gauge and HP text, and a thumbnail that loads
 * asynchronously behind a loading icon. SetData must run first, because it stores the card that
 * SetHp reads for the maximum HP. SetData also resets HP to full and mirrors the layout for the
 * player's or the opponent's side. ToggleDisplay hides or shows the status and thumbnail sprites
 * without touching the stored data.
 */
using FennoRo.Constant;
using FennoRo.Models;
using FennoRo.RPC;
using UnityEngine;
using FennoRo.Models.Tasks;

public class DuelCardColumn : MonoBehaviour
{
  /// <summary>
  /// カード名.
  /// </summary>
  [SerializeField]
  private SpriteText cardName;
  /// <summary>
  /// HP値.
  /// </summary>
  [SerializeField]
  private SpriteText cardHP;
  /// <summary>
  /// HP％ゲージ.
  /// </summary>
  [SerializeField]
  private UIProgressBar cardHPGauge;
  /// <summary>
  /// The card thumbnail illust.
  /// </summary>
  [SerializeField]
  private SimpleSprite thumbnailIllust;
  /// <summary>
  /// カードサムネイルの親オブジェクト
  /// </summary>
  [SerializeField]
  private GameObject cardThumbObject;
  /// <summary>
  /// カード情報の親オブジェクト
  /// </summary>
  [SerializeField]
  private GameObject cardStatusObject;
  /// <summary>
  /// The card background.
  /// </summary>
  [SerializeField]
  private Material cardBackground;
  /// <summary>
  /// The card tumb material.
  /// </summary>
  private Material cardTumbMaterial;
  /// <summary>
  /// The loading icon.
  /// </summary>
  private PackedSprite loadingIcon;

  private CardAndHp _card;

  /// <summary>
  /// GetComponentInChildren also searches this object itself, so the loading icon is the first
  /// PackedSprite found here or below.
  /// </summary>
  void Awake()
  {
    loadingIcon = GetComponentInChildren<PackedSprite>();
  }

  /// <summary>
  /// Gets the card and hp.
  /// </summary>
  /// <value>
  /// The card and hp.
  /// </value>
  public CardAndHp CardAndHp
  {
    get { return _card; }
  }

  /// <summary>
  /// Sets the data.
  /// </summary>
  /// <param name='card'>
  /// Card.
  /// </param>
  /// <param name='isOwn'>
  /// Is own.
  /// </param>
  public void SetData(CardAndHp card, bool isOwn)
  {
    // はみ出しを防ぐためにサムネイル、ステータスの位置を変更.
    Vector3 thumbPos = new Vector3(0,0,-0.1f);
    Vector3 statusPos = new Vector3(0,0,-0.1f);
    // The thumbnail and status blocks swap sides: for the own card the thumbnail sits at x=64 and
    // the status at x=-25, and for the opponent these are negated.
    thumbPos.x = (isOwn) ? 64.0f : -64.0f;
    statusPos.x = (isOwn) ? -25.0f : 25.0f;
    cardThumbObject.transform.localPosition = thumbPos;
    cardStatusObject.transform.localPosition = statusPos;

    _card = card;
    var mst = GameModel.Current.Master.GetCardMaster(card.CardNumber);
    cardName.Text = mst.CharacterName;

    // Starts every card at full HP; this works only because _card is assigned just above.
    SetHp(1.0f);
    loadingIcon.Hide(false);
    loadingIcon.PlayAnim(0);

    // Shows the background material as a placeholder until the thumbnail texture arrives.
    thumbnailIllust.renderer.material = cardBackground;

    // Set clipping rect
    float cardOffsetX = thumbnailIllust.transform.position.x;
    float cardOffsetY = thumbnailIllust.transform.position.y;
    // Clips a 44 by 42 rectangle centred on the thumbnail's world position; with an offset of (10,
    // 5) it spans x from -12 to 32 and y from -16 to 26.
    thumbnailIllust.ClippingRect =
      new Rect3D(new Vector3(-(22.0f - cardOffsetX), 21.0f + cardOffsetY),
                 new Vector3(+(22.0f + cardOffsetX), 21.0f + cardOffsetY),
                 new Vector3(-(22.0f - cardOffsetX), -21.0f + cardOffsetY));

    // The thumbnail material is loaded once per column and reused on later SetData calls.
    if (cardTumbMaterial == null)
    {
      cardTumbMaterial = Resources.Load("Card/Materials/CardThumbnail") as Material;
    }

    var index = new CardThumbnailIndex(mst.CharacterId);
    GameModel.Current.AssetLoader.GetCardThumbnail(index.Number, tex =>
    {
      // The load finishes later, and a destroyed Unity object compares equal to null, so this
      // skips columns that are gone by then.
      if (this != null)
      {
        if (mst.CharacterId == index.CharecterId)
        {
          thumbnailIllust.renderer.material = cardTumbMaterial;
          thumbnailIllust.renderer.material.mainTexture = tex;
          thumbnailIllust.SetUVs(new Rect(index.U, index.V, index.Width, index.Height));
          loadingIcon.Hide(true);
        }
      }
    });
  }

  /// <summary>
  /// 表示・非表示を切り替える
  /// </summary>
  /// <param name="isDisplay">すべての情報を表示するかどうか</param>
  public void ToggleDisplay(bool isDisplay)
  {
    // 戦況狩野製表示を切り替える.
    foreach (Transform t in cardStatusObject.transform)
    {
      // Only direct children are visited; status children may hold sprites, text or both, and each
      // is toggled.
      SpriteRoot spriteRoot = t.GetComponent<SpriteRoot> ();
      if (spriteRoot != null)
      {
        spriteRoot.Hide (!isDisplay);
      }

      SpriteText spriteText = t.GetComponent<SpriteText> ();
      if (spriteText != null)
      {
        spriteText.Hide (!isDisplay);
      }
    }

    // Thumbnail children are checked only for SpriteRoot components.
    foreach (Transform t in cardThumbObject.transform)
    {
      SpriteRoot spriteRoot = t.GetComponent<SpriteRoot>();
      if(spriteRoot != null)
      {
        spriteRoot.Hide(!isDisplay);
      }
    }
  }

  /// <summary>
  /// Sets the hp.
  /// </summary>
  /// <param name='hp'>
  /// HP 0-1.
  /// </param>
  public void SetHp(float hp)
  {
    cardHPGauge.Value = hp;
    string col = string.Empty;
    if (hp <= 0.0f)
    {
      col = "[#FF3C3C]";
      thumbnailIllust.SetColor(new Color(0.5f,0.5f,0.5f));
    }
    else
    {
      col = "[#FFFFFF]";
      thumbnailIllust.SetColor(new Color(1,1,1));
    }
    // hp is a fraction from 0 to 1; with MaxHp 1200 and hp 0.5 the text reads "HP 600/1200". At 0
    // or below the text turns red and the thumbnail is greyed.
    cardHP.Text = col + string.Format("HP {0}/{1}", Constants.ToRoundDown(_card.MaxHp * hp, 0), _card.MaxHp);
    // The gauge stays white only at full HP and is grey otherwise.
    cardHPGauge.SetColor((hp >= 1.0f) ? new Color(1,1,1) : new Color(0.5f,0.5f,0.5f));
  }
}
