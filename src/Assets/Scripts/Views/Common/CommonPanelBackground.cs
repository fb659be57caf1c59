/*
 * Lays out a panel background from its width and height: the title goes to the top-left, the close
 * button to the top-right, and the border or sprite is resized. It also sets up the modal screen
 * and the click collider. Setting Width, Height or Modal reapplies the layout at once, and Awake
 * and OnEnable apply it for the serialized values. The title, closeButton, modalScreen and a
 * BoxCollider must be present, since the layout uses them directly.
 */
using FennoRo.Models;
using UnityEngine;

/// <summary>
/// 共通パネル背景スクリプト
/// </summary>
public class CommonPanelBackground : MonoBehaviour {
    /// <summary>
    /// 横幅
    /// </summary>
    [SerializeField]
    private float width = 0;
    public float Width {
        get {
            return this.width;
        }
        set {
            this.width = value;
            this.Reconstruction();
        }
    }

    /// <summary>
    /// 縦幅
    /// </summary>
    [SerializeField]
    private float height = 0;
    public float Height {
        get {
            return this.height;
        }
        set {
            this.height = value;
            this.Reconstruction();
        }
    }

    /// <summary>
    /// タイトル
    /// </summary>
    [SerializeField]
    private SpriteText title = null;
    /// <summary>
    /// Reads and writes the text of the title SpriteText; changing it does not redo the layout.
    /// </summary>
    public string Title {
        get {
            return this.title.Text;
        }
        set {
            this.title.Text = value;
        }
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    [SerializeField]
    private UIButton closeButton = null;
    public UIButton CloseButton {
        get {
            return this.closeButton;
        }
    }
    
    /// <summary>
    /// モーダルスクリーン
    /// </summary>
    [SerializeField]
    private SimpleSprite modalScreen = null;

    /// <summary>
    /// サブパネル
    /// </summary>
    [SerializeField]
    private bool sidePanel = false;

    /// <summary>
    /// モーダルフラグ
    /// </summary>
    [SerializeField]
    private bool modal = false;
    public bool Modal {
        get {
            return this.modal;
        }
        set {
            this.modal = value;
            this.SetModal();
        }
    }

    /// <summary>
    /// 当たり判定オンオフ
    /// </summary>
    [SerializeField]
    private bool useCollider = true;

    /// <summary>
    /// Insets measured from the panel's edges, in the same local units as width and height.
    /// </summary>
    private const float titleOffsetX = 26;
    private const float titleOffsetY = 15;

    private const float buttonOffsetX = 16;
    private const float buttonOffsetY = 16;

    private const float buttonSidePanelOffsetX = 3;
    
    private const float colliderPadding = 10;

    private void Awake() {
        this.Reconstruction();
    }

    /// <summary>
    /// Positions are offsets from the panel centre. For a 400 by 300 panel, the title goes to
    /// (-174, 135) and the close button to (184, 134), or to (181, 134) for a side panel. Only one
    /// of exSpriteBorder and SimpleSprite is resized, and the border wins when both exist.
    /// </summary>
    private void Reconstruction() {
        var titlePos = this.title.transform.localPosition;
        titlePos.x = -(this.width / 2 - titleOffsetX);
        titlePos.y = this.height / 2 - titleOffsetY;
       this.title.transform.localPosition = titlePos;

        var closeButtonPos = this.closeButton.transform.localPosition;
        var buttonOffset = this.sidePanel ? buttonOffsetX + buttonSidePanelOffsetX : buttonOffsetX;
        closeButtonPos.x = this.width / 2 - buttonOffset;
        closeButtonPos.y = this.height / 2 - buttonOffsetY;
        this.closeButton.transform.localPosition = closeButtonPos;

        if (GetComponent<exSpriteBorder>() != null) {
          GetComponent<exSpriteBorder>().width = this.width;
          GetComponent<exSpriteBorder>().height = this.height;
        } else if (GetComponent<SimpleSprite>() != null) {
            GetComponent<SimpleSprite>().SetSize(this.Width, this.Height);
        }

        this.SetModal();
    }

    /// <summary>
    /// Reapplies layout and modal state whenever the object is enabled again.
    /// </summary>
    private void OnEnable() {
        this.Reconstruction();
        this.SetModal();
    }

    /// <summary>
    /// モーダル表示設定
    /// </summary>
    private void SetModal() {
        // Hide receives the opposite of modal, so the screen shows only for modal panels. A modal
        // panel's collider gets a fixed size that does not depend on the panel, while a normal
        // panel's collider is the panel shrunk by colliderPadding, e.g. 400 by 300 gives 390 by
        // 290.
        modalScreen.Hide(!modal);
        modalScreen.gameObject.SetActiveRecursively(modal);
        
        var boxCollider = GetComponent<BoxCollider>();
        if (this.useCollider) {
            boxCollider.enabled = true;

            if (modal) {
                boxCollider.size = new Vector3(4800, 3200, 0.01f);
            } else {
                boxCollider.size = new Vector3(this.width - colliderPadding, this.height - colliderPadding, 0.01f);
            }
        } else {
            boxCollider.enabled = false;
        }
    }

}
