using System;
using System.Collections.Generic;
using FennoRo.Models;
using FennoRo.Constant;
using UnityEngine;

/// <summary>
/// Lists up to maxSkillCount skills as selectable rows, and each row runs its own
/// ButtonStruct.func.
/// </summary>
public class SkillSelectDialogWindow : MonoBehaviour {
  /// <summary>
  /// The max of the skill count.
  /// </summary>
  private const int maxSkillCount = 3;
  /// <summary>
  /// Background.
  /// </summary>
  [SerializeField]
  private CommonPanelBackground background;
  /// <summary>
  /// Prefab of the SkillColumn.
  /// </summary>
  [SerializeField]
  private GameObject skillColumnPrefab;
  /// <summary>
  /// The close button.
  /// </summary>
  [SerializeField]
  private UIButton closeButton;
  /// <summary>
  /// The panel manager.
  /// </summary>
  [SerializeField]
  private UIPanelManager panelManager;
  /// <summary>
  /// The message.
  /// </summary>
  [SerializeField]
  private SpriteText message;
  /// <summary>
  /// The skill view list.
  /// </summary>
  private List<GameObject> skillViewList = new List<GameObject>();

  private void Start()
  {
    background.CloseButton.SetInputDelegate(OnCloseButton);
    closeButton.SetInputDelegate(OnCloseButton);
    closeButton.Text = TermDefinition.Instance.Close;
    message.Text = Constants.DefaultFontColorTag + TermDefinition.Instance.UnionSelectTheSkillMessage;
  }
  /// <summary>
  /// Creates the skill prefab.
  /// </summary>
  /// <param name='skillList'>
  /// Skill list.
  /// </param>
  private void CreateSkillPrefab(ButtonStruct[] skillList)
  {
    // Rows from an earlier call are destroyed before the list is replaced, so reopening never
    // stacks rows.
    DestroySkillPrefab();

    skillViewList = new List<GameObject>();
    float space = 59.0f;
    // Skills past the third are not shown.
    int length = Math.Min(skillList.Length, maxSkillCount );
    for(int i = 0; i < length ;i ++)
    {
      GameObject skillView = Instantiate(skillColumnPrefab) as GameObject;
      skillView.transform.parent = this.gameObject.transform;
      // Rows step down by 58 units starting at 59, so three rows sit at y 59, 1 and -57.
      skillView.transform.localPosition = new Vector3(0.0f, space, -0.1f);
      skillViewList.Add(skillView);
      string detail = GameModel.Current.Card.Cards.GetSkillDetailText(skillList[i].skillMst, 1);
      SkillSelectColumn skillColumn = skillViewList[i].GetComponent<SkillSelectColumn>();
      // Row numbers shown are 1-based.
      skillColumn.SetData(skillList[i].func, i + 1, skillList[i].text, detail, skillList[i].message);
      space -= 58.0f;
    }
  }

  /// <summary>
  /// Destroies the skill prefab.
  /// </summary>
  private void DestroySkillPrefab()
  {
    if(skillViewList != null)
    {
      foreach(GameObject skillView in skillViewList)
      {
        Destroy(skillView);
      }
    }
  }
  /// <summary>
  /// Raises the close button event.
  /// </summary>
  /// <param name='ptr'>
  /// Ptr.
  /// </param>
  private void OnCloseButton(ref POINTER_INFO ptr)
  {
    if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
    {
      // Rows are destroyed before dismissing so the next SetDialogData starts from an empty panel.
      DestroySkillPrefab();
      panelManager.Dismiss();
    }
  }

  /// <summary>
  /// Sets the dialog data.
  /// </summary>
  /// <param name='confirmationText'>
  /// Confirmation text.
  /// </param>
  /// <param name='skillList'>
  /// Skill list.
  /// </param>
  /// <param name='back'>
  /// Back.
  /// </param>
  public void SetDialogData(
      string confirmationText,
      ButtonStruct[] skillList,
      ButtonStruct back)
  {
    CreateSkillPrefab(skillList);
  }

  private void OnInput(ref POINTER_INFO ptr)
  {
    if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
    {
      ButtonStruct botan = (ButtonStruct)ptr.targetObj.gameObject.GetComponent<UIButton>().data;
      ExecFunc(botan);
    }
  }

  private void ExecFunc(ButtonStruct buttonStruct)
  {
    buttonStruct.func();
  }
  /// <summary>
  /// Button struct.
  /// </summary>
  public class ButtonStruct
  {
    public string text;
    public string message;
    public Action func;
    public FennoRo.RPC.SkillMaster skillMst;

    /// <summary>
    /// skillMst and message are optional. skillMst is passed to GetSkillDetailText for each shown
    /// row.
    /// </summary>
    public ButtonStruct(string text, Action func, FennoRo.RPC.SkillMaster skillMst = null, string message = null)
    {
      this.text = text;
      this.func = func;
      this.message = message;
      this.skillMst = skillMst;
    }
  }
}
