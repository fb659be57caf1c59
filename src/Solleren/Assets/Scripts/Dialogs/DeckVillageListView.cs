using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.Constant;
using UnityEngine;

/// <summary>
/// Dialog for choosing the village and unit being edited. The choice is committed to the card model
/// only on confirm.
/// </summary>
public class DeckVillageListView : MonoBehaviour
{
  /// <summary>
  /// グループID
  /// </summary>
  private const int villageGroupId = 0;

  /// <summary>
  /// Background.
  /// </summary>
  [SerializeField]
  private CommonPanelBackground background;
  /// <summary>
  /// LIST項目のアイテムプレファブ.
  /// </summary>
  [SerializeField]
  private GameObject listItemPrefab;
  /// <summary>
  /// 拠点リストのスクロールリスト.
  /// </summary>
  [SerializeField]
  private UIScrollList villageList;
  /// <summary>
  /// 部隊リストのスクロールリスト.
  /// </summary>
  [SerializeField]
  private UIScrollList unitList;
  /// <summary>
  /// ＯＫボタン.
  /// </summary>
  [SerializeField]
  private UIButton acceptButton;
  /// <summary>
  /// CardDeckViewオブジェクト.
  /// </summary>
  [SerializeField]
  private GameObject cardDeckView;
  /// <summary>
  /// The village list title message.
  /// Reversed Value = "拠点"
  /// </summary>
  [SerializeField]
  private SpriteText villageListTitleText;
  /// <summary>
  /// The unit list title message.
  /// Reversed Value = "所属部隊"
  /// </summary>
  [SerializeField]
  private SpriteText unitListTitleText;

  private CardDeckView deckView;

  private UIPanelManager panelManager;

  /// <summary>
  /// Selected unit Id
  /// </summary>
  private int unitId;

  /// <summary>
  /// Selected village Id
  /// </summary>
  private int villageId;

  void Awake()
  {
    panelManager = GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>();
  }

  void Start()
  {
    deckView = cardDeckView.GetComponent<CardDeckView>();

    acceptButton.SetInputDelegate(OnConfirmButton);
    background.CloseButton.SetInputDelegate(OnPressClose);
    acceptButton.Text = TermDefinition.Instance.Confirm;
    background.Title = TermDefinition.Instance.Header_SelectOrganizationTroopUnits;

    villageListTitleText.Text = "[#24162A]" + TermDefinition.Instance.TerritoryBase;
    unitListTitleText.Text = "[#24162A]" + TermDefinition.Instance.AssignedTroops;

    unitId = GameModel.Current.Card.EditingUnitId;
    villageId = GameModel.Current.Card.EditingVillageId;
  }

  /// <summary>
  /// Runs on every showing: it re-reads the editing ids and clears both lists before rebuilding, so
  /// items from an earlier showing never remain.
  /// </summary>
  void OnEnable()
  {
    unitId = GameModel.Current.Card.EditingUnitId;
    villageId = GameModel.Current.Card.EditingVillageId;
    villageList.ClearList(true);
    unitList.ClearList(true);
    CreateVillageList();
    CreateUnitList(GameModel.Current.Card.EditingVillageId, true);
  }

  /// <summary>
  /// Creates the village list.
  /// </summary>
  private void CreateVillageList()
  {
    var villageSet = GameModel.Current.City.Villages;
    if (villageSet != null)
    {
      foreach (Village village in villageSet)
      {
        GameObject itemObject = Instantiate(listItemPrefab) as GameObject;
        CommonListItemButton itemButton = itemObject.GetComponent<CommonListItemButton>().Create(CommonListItemButton.ButtonType.Radio, new Vector2(210.0f, 38.0f));
        itemButton.RadioButton.useParentForGrouping = false;
        // All village buttons share group villageGroupId, so only one village is checked.
        itemButton.RadioButton.SetGroup(villageGroupId);
        itemButton.RadioButton.Text = village.VillageName;
        itemButton.RadioButton.Value = (village.VillageId == GameModel.Current.Card.EditingVillageId);
        itemButton.RadioButton.SetInputDelegate(OnTouchVillageButton);
        // The village id stored here is read back in OnTouchVillageButton.
        itemButton.RadioButton.data = village.VillageId;
        UIListItemContainer listItem = itemObject.gameObject.GetComponent<UIListItemContainer>();

        villageList.AddItem(listItem);
      }
    }
  }

  /// <summary>
  /// Creates the unit list.
  /// </summary>
  /// <param name='villageId'>
  /// Village identifier.
  /// </param>
  /// <param name='isFirstTime'>
  /// Is first time.
  /// </param>
  private void CreateUnitList(int villageId, bool isFirstTime)
  {
    var unitList = GameModel.Current.Card.Units.GetByVillageId(villageId);

    var unitUnlockMessages = GameModel.Current.Master.UnitUnlockMessages;

    // Builds one row more than there are unlock messages. Rows with a unit are selectable; later
    // rows are disabled and show unlock message i - 1. With two messages and one unit, rows 2 and
    // 3 show messages 0 and 1.
    for (int i = 0; i < unitUnlockMessages.Data.Count + 1; i++)
    {
      GameObject itemObject = Instantiate(listItemPrefab) as GameObject;
      CommonListItemButton itemButton = itemObject.GetComponent<CommonListItemButton>().Create(CommonListItemButton.ButtonType.Radio, new Vector2(190.0f, 38.0f));
      UIListItemContainer listItem = itemObject.gameObject.GetComponent<UIListItemContainer>();
      itemButton.RadioButton.useParentForGrouping = false;
      // Unit buttons are grouped by the village id, apart from the village buttons.
      itemButton.RadioButton.SetGroup(villageId);
      if (i < unitList.Count && unitList[i] != null)
      {
        // On a village change the first unit is checked and taken as the selection. On the first
        // build the check follows EditingUnitId.
        if (!isFirstTime)
        {
          if (i == 0)
          {
            unitId = unitList[i].UnitId;
            itemButton.RadioButton.Value = true;
          }
        }
        else
        {
          itemButton.RadioButton.Value = (unitList[i].UnitId == GameModel.Current.Card.EditingUnitId);
        }

        // A unit with no front, middle or back card is labelled as unorganized and dimmed.
        if (isBlankUnit(unitList[i]))
        {
          // Not Assigned units
          itemButton.RadioButton.Text = TermDefinition.Instance.TroopsUnit + (i + 1) + " : " + TermDefinition.Instance.UnorganizedTroops;
          itemButton.RadioButton.spriteText.SetColor(new Color(0.18f, 0.1f, 0.2f, 0.8f));
        }
        else
        {
          itemButton.RadioButton.Text = TermDefinition.Instance.TroopsUnit + (i + 1);
        }

        // Read back as the unit id in OnTouchUnitButton.
        itemButton.RadioButton.data = unitList[i].UnitId;

        itemButton.RadioButton.SetInputDelegate(OnTouchUnitButton);
      }
      else
      {
        itemButton.RadioButton.Text = TermDefinition.Instance.TroopsUnit + (i + 1) + " : " + unitUnlockMessages.Data[i - 1].Message;
        itemButton.RadioButton.spriteText.SetColor(new Color(0.7f, 0.4f, 0.5f, 0.8f));
        itemButton.RadioButton.controlIsEnabled = false;
      }

      this.unitList.AddItem(listItem);
    }
  }

  /// <summary>
  /// Destroys the unit list.
  /// </summary>
  private void DestroyUnitList()
  {
    unitList.ClearList(true);
  }

  /// <summary>
  /// Raises the touch village button event.
  /// </summary>
  /// <param name='ptr'>
  /// Ptr.
  /// </param>
  private void OnTouchVillageButton(ref POINTER_INFO ptr)
  {
    if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
    {
      villageId = (int)(ptr.targetObj.Data);
      DestroyUnitList();
      // Changing village rebuilds the unit list and selects that village's first unit.
      CreateUnitList(villageId, false);
    }
  }

  /// <summary>
  /// Raises the confirm buttonevent.
  /// </summary>
  /// <param name='ptr'>
  /// Ptr.
  /// </param>
  private void OnConfirmButton(ref POINTER_INFO ptr)
  {
    if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
    {
      // Commits the village and unit selected in this dialog.
      deckView.SetEditingVillage(villageId, false);
      GameModel.Current.Card.EditingUnitId = unitId;
      DestroyUnitList();
      panelManager.Dismiss();

      if (deckView != null)
      {
        deckView.ShowTutorial();
      }
    }
  }

  /// <summary>
  /// Raises the touch unit button event.
  /// </summary>
  /// <param name='ptr'>
  /// Ptr.
  /// </param>
  private void OnTouchUnitButton(ref POINTER_INFO ptr)
  {
    if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
    {
      unitId = (int)(ptr.targetObj.Data);
    }
  }

  /// <summary>
  /// Determines whether this unit is blank unit.
  /// </summary>
  /// <returns>
  /// <c>true</c> if this instance is blank unit unit the specified unit; otherwise, <c>false</c>.
  /// </returns>
  /// <param name='unit'>
  /// Unit.
  /// </param>
  private bool isBlankUnit(Unit unit)
  {
    // True only when all three card slots are empty.
    if (!unit.FrontCardId.HasValue)
    {
      if (!unit.MiddleCardId.HasValue)
      {
        if (!unit.BackCardId.HasValue)
        {
          return true;
        }
      }
    }

    return false;
  }

  /// <summary>
  /// Raises the close event.
  /// </summary>
  /// <param name='ptr'>
  /// Ptr.
  /// </param>
  private void OnPressClose(ref POINTER_INFO ptr)
  {
    if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
    {
      DestroyUnitList();
      panelManager.Dismiss();

      if (deckView != null)
      {
        deckView.ShowTutorial();
      }
    }
  }

}
