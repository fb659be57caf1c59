/*
 * Result panel listing each status value before and after a union, and each skill's gained
 * experience and level change. ShowDialog activates the panel and, on first use, builds a fixed
 * pool of seven status rows and three skill rows. It then blanks every row and fills rows in order
 * from the two lists; rows past the list lengths stay empty. The pool is reused across calls
 * rather than rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoRo.ViewModels;

public class StatusResultWindow : MonoBehaviour
{
	/// <summary>
	/// 背景
	/// </summary>
	[SerializeField]
	private CommonPanelBackground background;

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	[SerializeField]
	private UIButton closeBtn;

	/// <summary>
	/// 親パネルマネージャー
	/// </summary>
	[SerializeField]
	private UIPanelManager panelManager;

	/// <summary>
	/// ヘッダ
	/// </summary>
	[SerializeField]
	private SpriteText header;

	/// <summary>
	/// ステータスプレハブ
	/// </summary>
	[SerializeField]
	private GameObject statusColumnPrefab;
	
	/// <summary>
	/// スキルプレハブ
	/// </summary>
	[SerializeField]
	private GameObject skillColumnPrefab;
	
	/// <summary>
	/// スキル格納リスト
	/// </summary>
	private List<SkillDetailColumn> skillList;

	/// <summary>
	/// ステータス格納リスト
	/// </summary>
	private List<StatusParameterColumn> statusList;
	
	/// <summary>
	/// 開始処理
	/// </summary>
	private void Start()
	{
		// The background close button and the close button share OnClose, which dismisses the
		// panel on a tap only.
		background.CloseButton.SetInputDelegate(this.OnClose);
		closeBtn.SetInputDelegate(this.OnClose);
		closeBtn.Text = TermDefinition.Instance.Close;
	}
	
	/// <summary>
	/// スキルプレハブ作成
	/// </summary>
	private void CreateStatusPrefab()
	{
		InitSkillList();
        InitStatusList();
	}

    /// <summary>
    /// ステータス情報のリスト
    /// </summary>
    private void InitStatusList()
    {
        // Seven status rows are stacked from y 81.5 downward in steps of 16, so the last one sits
        // at y -14.5.
        const int maxCount = 7;
        // プレハブ表示位置開始点
        var statusY = 81.5f;
        // Rows are instantiated only on the first call; later calls only reset them.
        if (statusList == null)
        {
            statusList = new List<StatusParameterColumn>();
            for (var i = 0; i < maxCount; i++) 
            {
                //prefab作成
                var statusPrefab = Instantiate(statusColumnPrefab) as GameObject;
                statusPrefab.transform.parent = gameObject.transform;
                statusPrefab.transform.localPosition = new Vector3(0, statusY, -0.2f);
                var detail = statusPrefab.GetComponent<StatusParameterColumn>();
                //格納
                statusList.Add(detail);
                //次の表示位置に
                statusY -= 16;
            }
        }
        //表示初期化
        for (var i = 0; i < maxCount; i++)
        {
            // Resetting blanks the texts left over from an earlier dialog.
            statusList[i].Reset();
        }
    }
	
	/// <summary>
	/// スキル情報のリスト
	/// </summary>
	private void InitSkillList()
	{
		// Three skill rows start at y -40.5 and step down by 16, ending at y -72.5, below the
		// status rows.
		const int maxCount = 3;
		// プレハブ表示位置開始点
		var skillY = -40.5f;
		if (skillList == null)
		{
			skillList = new List<SkillDetailColumn>();
			for (var i = 0; i < maxCount; i++) 
			{
				//prefab作成
				var skillPrefab = Instantiate(skillColumnPrefab) as GameObject;
				skillPrefab.transform.parent = gameObject.transform;
				skillPrefab.transform.localPosition = new Vector3(0, skillY, -0.2f);
				var detail = skillPrefab.GetComponent<SkillDetailColumn>();
				//格納
				skillList.Add(detail);
				//初期化
				detail.Reset();
				//次の表示位置に
				skillY -= 16;
			}
		}
		//表示初期化
		for (var i = 0; i < maxCount; i++)
		{
			// Every row is blanked again on each call, including rows that were just created.
			skillList[i].Reset();
		}
	}
    /// <summary>
    /// 生成情報のモデルを基に、表示する
    /// </summary>
    /// <param name="title">ヘッダ文言</param>
    /// <param name="status">ステータス情報</param>
    /// <param name="skill">スキル情報</param>
    public void ShowDialog(string title, List<StatusAfterUnionDetail> status, List<SkillAfterUnionDetail> skill )
    {
        //表示
        var statusPanel = base.GetComponent<UIBistateInteractivePanel>();
        statusPanel.gameObject.SetActiveRecursively(true);

		//文言設定
		header.Text = title;
		//生成
		CreateStatusPrefab();

        // The status list may hold at most seven entries and the skill list at most three, which
        // is the size of each pool. Each entry fills the row with the same index.
        for (int i = 0; i < status.Count; i++)
        {
            //表示
            statusList[i].SetData(status[i].Name, status[i].BeforeUnion, status[i].AfterUnion);
        }

        for (int i = 0; i < skill.Count; i++)
		{
			//表示
			skillList[i].SetData(skill[i].Name, skill[i].GainedEXP, skill[i].PreviousLevel, skill[i].CurrentLevel);
		}

    }
	
	/// <summary>
	/// 閉じる処理
	/// </summary>
	private void OnClose(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			panelManager.Dismiss();
		}
	}
    
}
