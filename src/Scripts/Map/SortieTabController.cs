/*
 * Links the sortie panel's radio tabs to the view model's CurrentTabNo. Each tab stores its
 * zero-based index and is labelled with that index plus one. Tapping a tab or calling ChangeTab
 * sets CurrentTabNo.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 出撃画面のタブを操作するクラス
/// </summary>
public class SortieTabController : MonoBehaviour {

    /// <summary>
    /// 出撃画面
    /// </summary>
    [SerializeField]
    private SortieView view;

    /// <summary>
    /// 3つ以上の部隊に対応するために部隊のリストを導入
    /// </summary>
    [SerializeField]
    private List<UIRadioBtn> tabList = new List<UIRadioBtn>();

    private void Start() {
        for (int i = 0; i < tabList.Count; ++i) {
            // The index is stored in data so OnTouchTab can read it back; tab 0 is labelled with
            // the term followed by 1.
            this.tabList[i].data = i;
            this.tabList[i].SetInputDelegate(this.OnTouchTab);
            this.tabList[i].Text = TermDefinition.Instance.TroopsUnit + (i + 1).ToString();
        }
    }

    /// <summary>
    /// タブをタッチした時の処理
    /// </summary>
    public void OnTouchTab(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            var ctrl = ptr.targetObj.gameObject.GetComponent<UIRadioBtn>();
            this.view.ViewModel.CurrentTabNo = (int)ctrl.data;
        }
    }

    /// <summary>
    /// タブを切り替える
    /// </summary>
    /// <param name="tabNo">切り替え先の部隊の番号</param>
    public void ChangeTab(int tabNo) {
        // Sets the radio button itself, for use in code where no tap has occurred.
        this.tabList[tabNo].Value = true;
        view.ViewModel.CurrentTabNo = tabNo;
    }
}
