/*
 * Displays a card's status rows with HP and morale gauges, and switches between base values and
 * values that include the bonus. Awake builds the gauges and collects each row's label, value text
 * and max icon. SetDetail then stores the pair, picks the display mode and fills everything
 * through SetToggleParamButtonText. SetParameters builds statusParameters in row order, and
 * SetParameterText copies them into the value texts by index, so both lists must stay aligned with
 * statusList. The toggle button flips displayBonus and rebuilds all the text.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoRo.Models;
using FennoRo.Constant;
using FennoRo.RPC;

public class CardStatusView : MonoBehaviour
{
	/// <summary>
	/// Colour tag for values that have an ability bonus, used only when the bonus view is off.
	/// </summary>
	private const string AbilityBonusColor = "[#70FFA0]";
	/// <summary>
	/// Value text x when the max icon is shown, moved left from NormalParamPosX to make room for
	/// it.
	/// </summary>
	private const float MaxParamPosX = 51.0f;
	private const float NormalParamPosX = 71.0f;

	private static readonly Vector3 hpGaugePositon = new Vector3(0, 091, -0.1f);
	private static readonly Vector3 moraleGaugePositon = new Vector3(0, -134, -0.1f);
	
	[SerializeField] private SpriteText header;
	[SerializeField] private SpriteText hpRecoveryTime;
	[SerializeField] private SpriteText moraleRecoveryTime;
	[SerializeField] private CommonUIButton toggleParamButton;
	[SerializeField] private GameObject hpGaugePrefab;
	[SerializeField] private GameObject moraleGaugePrefab;
	[SerializeField] private SimpleSprite combatPowerRankSprite;

	/// <summary>
	/// Rows in display order; index 8 is the limit break row, which SetDetail hides when the card
	/// master disables limit break.
	/// </summary>
	[SerializeField] private List<GameObject> statusList;	// オブジェクトリスト.

	private CardMasterPair _pair;

	private List<string> statusLabels;		// ラベルリスト.
	private List<SpriteText> parameterTextList;		// パラメータ予定リスト.
	/// <summary>
	/// true shows bonus values in purple; false shows base values and lets the max icons appear.
	/// </summary>
	private bool displayBonus = true;		// 統率補正値表示フラグ.
	private List<string> statusParameters;	// パラメータ文字リスト.
	private List<SimpleSprite> maxIconList;	// 上限値表示リスト.
	private UIProgressBar hpGague;			// HPゲージ.
	private UIProgressBar moraleGague;		// 士気ゲージ.

	/// <summary>
	/// 初期化.
	/// </summary>
	void Awake()
	{
		header.Text = TermDefinition.Instance.Parameter;

		// The gauges are created before any SetParameters call, which writes to hpGague.
		CreateGauges();

		// ステータスのオブジェクトの生成.
		SetStatusObjects();

		// ステータス表示切替えボタンの初期化.
		toggleParamButton.SetInputDelegate(OnToggleParamButton);
	}

	//ステータスのセット.
	public void SetDetail(CardMasterPair pair, bool isDuel)
	{
        // ペアをセット.
        _pair = pair;

        // Duels and cards without bonus status always show base values, and the toggle is hidden.
        if (isDuel)
        {
            displayBonus = false;
            toggleParamButton.Hide(true);
        }
        else if (!GameModel.Current.Card.IsBonusStatus(_pair))
		{
			displayBonus = false;
			toggleParamButton.Hide(true);
		}
		else
		{
			displayBonus = true;
			toggleParamButton.Hide(false);
		}

		// リミットブレークを利用しないなら防波堤
		if (pair.Master.LimitBreakEnabled) {}
		else
		{
			// Only deactivated here; nothing in this view reactivates it.
			statusList[8].SetActiveRecursively( false );
		}
		
		// Besides setting the label, this fills all parameter text for the chosen mode.
		SetToggleParamButtonText();
	}

	/// <summary>
	/// パラメータの生成.
	/// </summary>
	/// <param name="pair">Pair.</param>
	private void SetParameters(CardMasterPair pair)
	{
		// Entries are appended in row order; entry i feeds parameterTextList[i].
		statusParameters = new List<string>();

		// 戦闘力の取得.
		int combatPower = GameModel.Current.Card.GetCombatPower(pair, false);
		int combatPowerWithBonus = GameModel.Current.Card.GetCombatPower(pair, true);
		int limitCombatPower = GameModel.Current.Card.GetLimitCombatPower(pair);
		// Combat power uses the three-argument CreateVal, which toggles the max icon in slot 0 and
		// shows the with-bonus power in the bonus view.
		statusParameters.Add(CreateVal(combatPower, combatPowerWithBonus, combatPower >= limitCombatPower));
		// 戦闘力ランクの取得.
		int rank = GameModel.Current.Master.GetCombatPowerRank(combatPower);
		// Clamps the rank to the last icon so that a higher rank never indexes past the UV table.
		if (rank >= Constants.CombatPowerRankIconUVs.Length) {
			rank = Constants.CombatPowerRankIconUVs.Length - 1;
		}
		combatPowerRankSprite.SetUVs(Constants.CombatPowerRankIconUVs[rank]);
		
		// HPのテキストとゲージの取得.
		int nowHp = GameModel.Current.Card.Cards.GetNowHp(pair.Card.CardId);
		int maxHp = GameModel.Current.Card.Cards.GetMaxHp(pair.Card.CardId);
		// The recovery time is shown only while HP is below max.
		hpRecoveryTime.Text = nowHp < maxHp ? SetRecoveryTime(pair.Card.CardId, pair.Card.FullRecoveryHpDate) : string.Empty;
		// White current HP over max HP, with the max coloured by ParameterText; the gauge then
		// gets current over max, so 30 of 120 HP gives 0.25.
		string nowHpText = "[#FFFFFF]" + nowHp.ToString() + "/";
		string maxHpText = ParameterText(pair, CardCharacterMaster.CardParameter.MAX_HP);
		statusParameters.Add(nowHpText + maxHpText);
		
		// HPに合わせてゲージの値を変更.
		hpGague.Value = (float)nowHp / (float)maxHp;
		
		// MPの取得
		statusParameters.Add(ParameterText(pair, CardCharacterMaster.CardParameter.MAX_MP));
		
		// 攻撃力の取得.
		statusParameters.Add(ParameterText(pair, CardCharacterMaster.CardParameter.ATTACK));
		
		// 速度の取得.
		statusParameters.Add(ParameterText(pair, CardCharacterMaster.CardParameter.SPEED));
		
		// 移動力の取得.
		statusParameters.Add(ParameterText(pair, CardCharacterMaster.CardParameter.MOVE));
		
		// 破壊力の取得.
		statusParameters.Add(ParameterText(pair, CardCharacterMaster.CardParameter.DESTROY));

		// 統合数の取得.
		statusParameters.Add(pair.Card.UnionCount.ToString());

		// リミットブレークのレベル表示を取得.
		statusParameters.Add(GameModel.Current.Card.Union.GetLimitBreakLevelText(pair));

		// 従属数の取得.
		statusParameters.Add(pair.Card.TroopCount.ToString());

		// Morale is appended last, and only when its gauge exists.
		if (moraleGague != null)
		{
			int currMorale = GameModel.Current.Card.Cards.GetNowMorale(pair.Card.CardId);
			// Morale counts as full at 100; for example, 40 gives a gauge value of 0.4 and shows a
			// recovery time.
			moraleRecoveryTime.Text = currMorale < 100 ? SetRecoveryTime(pair.Card.CardId, pair.Card.FullRecoveryMoraleDate) : string.Empty;
			statusParameters.Add(currMorale.ToString());
			moraleGague.Value = currMorale * 0.01f;
		}
	}

	/// <summary>
	/// ゲージを生成.
	/// </summary>
	private void CreateGauges()
	{
		GameObject hpGaugeObject = Instantiate(hpGaugePrefab) as GameObject;
		hpGaugeObject.transform.parent = transform;
		hpGaugeObject.transform.localPosition = hpGaugePositon;
		hpGague = hpGaugeObject.GetComponent<UIProgressBar>();
		
		GameObject moraleGaugeObject = Instantiate(moraleGaugePrefab) as GameObject;
		moraleGaugeObject.transform.parent = transform;
		moraleGaugeObject.transform.localPosition = moraleGaugePositon;
		moraleGague = moraleGaugeObject.GetComponent<UIProgressBar>();
	}

	/// <summary>
	/// ステータスオブジェクトの作成.
	/// </summary>
	private void SetStatusObjects()
	{
		// データを入れる配列の生成.
		statusLabels = new List<string>();
		// ステータスのラベルを定義.
		statusLabels.Add(TermDefinition.Instance.CombatPower);
		statusLabels.Add(TermDefinition.Instance.HP);
		statusLabels.Add(TermDefinition.Instance.MP);
		statusLabels.Add(TermDefinition.Instance.AttackPoint);
		statusLabels.Add(TermDefinition.Instance.SpeedPoint);
		statusLabels.Add(TermDefinition.Instance.MovePoint);
		statusLabels.Add(TermDefinition.Instance.DestroyPower);
		statusLabels.Add(TermDefinition.Instance.UnionCount);
		statusLabels.Add(TermDefinition.Instance.LimitBreak);
		statusLabels.Add(TermDefinition.Instance.ServantCount);
		statusLabels.Add(TermDefinition.Instance.Morale);
		
		parameterTextList = new List<SpriteText>();
		maxIconList = new List<SimpleSprite>();

		// コンテンツにラベルと数値をそれぞれ入れる.
		for (int i = 0; i < statusList.Count; i++)
		{
			// 各コンテンツにデータを入れる.
			// コンテンツ内のラベル表示.
			Transform uiText = statusList[i].transform.FindChild("UIText");
			if (uiText != null) {
				uiText.GetComponent<SpriteText>().Text = statusLabels[i];
			}

			// ステータスパラメータ表示用のDynamicフォントテキストリストの取得.
			Transform numText = statusList[i].transform.FindChild("AlphamericText");
			if (numText != null) {
				// Only rows that have the child are added, so indices in parameterTextList and
				// maxIconList count matching rows only.
				parameterTextList.Add(numText.GetComponent<SpriteText>());
			}

			// 上限値表示アイコンリストの取得.
			Transform maxIcon = statusList[i].transform.FindChild("Max");
			if (maxIcon != null) {
				maxIconList.Add(maxIcon.GetComponent<SimpleSprite>());
			}
		}
	}
	
	/// <summary>
	/// ステータスパラメータをセットする.
	/// </summary>
	private void SetParameterText()
	{
		for (int i = 0; i < parameterTextList.Count; i++)
		{
			parameterTextList[i].Text = statusParameters[i];
		}
	}

	/// <summary>
	/// Returns the remaining time to full recovery formatted into RecoveryRemainingTime when the
	/// card has no unit or its unit is staying, an empty string when no time is set, and
	/// RecoveryRemainingWarning otherwise.
	/// </summary>
	private string SetRecoveryTime(int cardId, string time)
	{
		string result = string.Empty;
		Unit unit = GameModel.Current.Card.Units.GetByCardId(cardId);
		if (unit == null || unit.MoveType == (int)UnitSet.MoveType.Stay) {
			if (!string.IsNullOrEmpty(time)) {
				// The parsed time minus GameModel's current time; a negative span leaves
				// timeString empty, but it is still formatted into the message.
				System.TimeSpan timespan = System.DateTime.Parse(time) - GameModel.Current.Now;
				string timeString = string.Empty;
				if (timespan.Ticks >= 0) {
					// Hours use TotalHours so spans over a day keep counting: 1 day 2 h 5 min 3 s
					// gives "26:05:03".
					timeString = ((int)timespan.TotalHours).ToString("D2") + ":" + timespan.Minutes.ToString("D2") + ":" + timespan.Seconds.ToString("D2");
				}
				result = string.Format(TermDefinition.Instance.RecoveryRemainingTime, timeString);
			}
		}
		else
		{
			result = TermDefinition.Instance.RecoveryRemainingWarning;
		}
		return result;
	}

	/// <summary>
	/// ステータスごとのテキストの取得.
	/// </summary>
	/// <param name="pair">Pair.</param>
	/// <param name="statusParameter">Status parameter.</param>
	private string ParameterText(CardMasterPair pair, CardCharacterMaster.CardParameter statusParameter)
	{
		double val = pair.Card.GetBaseStatus(statusParameter);		// 基本値を取得.
		// Falls back to the base value when no bonus value is returned.
		double troopBonus = pair.Card.GetBonusStatus(statusParameter) ?? val;		// 従属ボーナス値を取得.
		double? abilityBonus = GameModel.Current.Card.GetAbilityBouns(pair, statusParameter);
		double limitParam = GameModel.Current.Card.GetLimitCardParameter(pair, statusParameter);

		// The parameter's enum value minus one selects its max icon slot; the icon shows when the
		// base value reaches the limit.
		ToggleMaxParamIcon((int)statusParameter - 1, val >= limitParam);

		// Whether an ability bonus exists changes only the colour; the number shown is still the
		// base value.
		return CreateVal(val, troopBonus, abilityBonus != null, CardCharacterMaster.IsDouble(statusParameter));
	}

	/// <summary>
	/// Variant for combat power: it always toggles slot 0 and never uses the ability colour or a
	/// decimal.
	/// </summary>
	private string CreateVal(double val, double troopBonus, bool isLimit)
	{
		ToggleMaxParamIcon(0, isLimit);
		return CreateVal(val, troopBonus, false, false);
	}
	/// <summary>
	/// Picks the value and colour by mode: the bonus view gives purple with troopBonus, otherwise
	/// the ability colour or white with val. Decimal parameters go through Constants.ToRoundDown
	/// with one digit and are formatted as "0.0"; the others use zero digits.
	/// </summary>
	private string CreateVal(double val, double troopBonus, bool isBonus, bool isDouble)
	{
		string color = "[#FFFFFF]";
		double status = val;
		if (displayBonus)
		{
			color = "[#E495FF]";
			status = troopBonus;
		}
		else if (isBonus)
		{
			color = AbilityBonusColor;
		}
		return color + (isDouble ?
		                Constants.ToRoundDown(status, 1).ToString("0.0") :
		                Constants.ToRoundDown(status, 0).ToString());
	}

	private void ToggleMaxParamIcon(int index, bool isLimit)
	{
		// In the bonus view the icon is always hidden and the text stays at x 71; in the base
		// view, reaching the limit shifts the text to x 51 and shows the icon.
		Vector3 newPos = parameterTextList[index].transform.localPosition;
		if (displayBonus)
		{
			newPos.x = NormalParamPosX;
			maxIconList[index].Hide(true);
		}
		else
		{
			newPos.x = isLimit ? MaxParamPosX : NormalParamPosX;
			maxIconList[index].Hide(isLimit == false);
		}
		parameterTextList[index].transform.localPosition = newPos;
	}

	/// <summary>
	/// パラメータ表示切替えボタンの処理.
	/// </summary>
	private void OnToggleParamButton(ref POINTER_INFO ptr)
	{
		// Flips the mode only on release.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE) {
			displayBonus = !displayBonus;
			SetToggleParamButtonText();
		}
	}

	/// <summary>
	/// パラメータ表示ボタンテキストのセット.
	/// </summary>
	private void SetToggleParamButtonText()
	{
		// The label names the mode a press would switch to; both branches rebuild statusParameters
		// and the value texts.
		if (displayBonus == true)
		{
			toggleParamButton.Text = TermDefinition.Instance.DisplayOnlyBaseParameter;
			SetParameters( _pair );
			SetParameterText();
		}
		else
		{
			toggleParamButton.Text = TermDefinition.Instance.DisplayIncludingBonusParameter;
			SetParameters( _pair );
			SetParameterText();
		}
	}
}
