/*
 * Fills a scroll list with sort options, scrolls to the current one and reports the snapped
 * option's index when the sort button is tapped. Tapping an option scrolls it into place with
 * snapping off, and snapping returns one frame later. The close button calls the given callback.
 */
using System.Collections;
using System.Collections.Generic;
using FennoRo.Constant;
using FennoRo.ViewModels;
using UnityEngine;

public class SortDialogWindow : MonoBehaviour
{
  private const float scrollTime = 0.4f;
  /// <summary>
  /// Background.
  /// </summary>
  [SerializeField]
  private CommonPanelBackground background;
  /// <summary>
  /// Prefab of the List item.
  /// </summary>
  [SerializeField]
  private GameObject listItemPrefab;
  /// <summary>
  /// Scroll list of the selecting scroll option.
  /// </summary>
  [SerializeField]
  private UIScrollList SortScrollList;
  /// <summary>
  /// The sort button.
  /// </summary>
  [SerializeField]
  private UIButton sortButton;

  public void SetDialogData(string confirmationText, IEnumerable<OrderSetting> sortList, OrderSetting current, CommonDialogWindow.ButtonStruct asc, System.Action closeFunc)
  {
    UIBistateInteractivePanel panel = GetComponent<UIBistateInteractivePanel>();
    panel.gameObject.SetActiveRecursively(true);

    // Finds the position of the option whose type and direction both match the current setting; if
    // none matches, select ends up equal to the number of options.
    int select = 0;
    foreach (OrderSetting setting in sortList)
    {
      if (setting.Type == current.Type && setting.Descending == current.Descending)
      {
        break;
      }
      select++;
    }

    // The confirmation text is used as the panel title.
    background.Title = confirmationText;

    SortScrollList.ClearList(true);
    foreach (OrderSetting order in sortList)
    {
      GameObject itemObject = Instantiate(listItemPrefab) as GameObject;
      UIListItemContainer listItem = itemObject.GetComponent<UIListItemContainer>();
      UIButton itemRadio = itemObject.GetComponentInChildren<UIButton>();
      itemRadio.SetInputDelegate(OnListButton);
      itemRadio.Text = order.Name;
      listItem.data = order;
      SortScrollList.AddItem(listItem);
    }

    // Jumps straight to the current option with a zero scroll time, then turns on snapping so the
    // list settles on a single item.
    SortScrollList.ScrollToItem(select, 0.0f);
    SortScrollList.snap = true;

    sortButton.SetInputDelegate(OnInput);
    sortButton.Text = asc.Text;
    sortButton.data = asc;
    background.CloseButton.SetInputDelegate((ref POINTER_INFO ptr) =>
    {
      if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
      {
        closeFunc();
      }
    });
  }

  private void LateUpdate()
  {
    IUIListObject item = SortScrollList.SnappedItem;
    if(item != null)
    {
    }
  }

  private void OnListButton(ref POINTER_INFO ptr)
  {
    if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
    {
      UIListItemContainer item = ptr.targetObj.transform.parent.GetComponent<UIListItemContainer>();
      // Snapping is turned off during the 0.4 second scroll.
      SortScrollList.snap = false;
      SortScrollList.ScrollToItem(item, scrollTime);
      StartCoroutine(LateSnapEnable());
    }
  }

  /// <summary>
  /// Waits one frame before turning snapping back on.
  /// </summary>
  private IEnumerator LateSnapEnable()
  {
    yield return null;
    SortScrollList.snap = true;
  }

  private void OnInput(ref POINTER_INFO ptr)
  {
    if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
    {
      CommonDialogWindow.ButtonStruct botan = (CommonDialogWindow.ButtonStruct)ptr.targetObj.gameObject.GetComponent<UIButton>().data;
      IUIListObject snapCard = SortScrollList.SnappedItem;
      // The button callback receives the snapped item's list index as a string, which follows the
      // order of sortList.
      botan.Func(snapCard.Index.ToString());
    }
  }

}
