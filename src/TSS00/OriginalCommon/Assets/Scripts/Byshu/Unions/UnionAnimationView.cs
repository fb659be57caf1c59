/*
 * Plays the union result screen: card thumbnails, a goddess animation with an optional limit break
 * effect, and progress bars that fill from each value before the union to the value after it.
 * SetData must run first. It builds one combat power bar and one bar per skill of the base card,
 * places the thumbnails and decides whether the union is a limit break. StartProgress then gives
 * each bar its target and hands the list to Update, which advances every bar once per frame until
 * all report finished, then swaps the skip button for the next button. Next destroys the bars,
 * stops the animations and runs the caller's action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FennoRo.Models;
using FennoRo.ViewModels;
using FennoRo.RPC;
using System.Linq;
using System;

public class UnionAnimationView : MonoBehaviour
{
	/// <summary>
	/// ベースカードイメージの管理用GameObject
	/// </summary>
	GameObject baseCardIllustObject;
	
	/// <summary>
	/// 素材カードイメージの管理用GameObject のリスト
	/// </summary>
	List<GameObject> materialCardIllustObject;
	
	/// <summary>
	/// レベルを表示するためのプログレスバープレハブ
	/// </summary>
	[SerializeField]
	private GameObject progressBarPrefab;

	/// <summary>
	/// カード実装場所のy
	/// </summary>
	private const float CardsY = 44;

	/// <summary>
	/// カード実装位置のz
	/// </summary>
	private const float CardsZ = -10;

	/// <summary>
	/// プログレスバー実装位置のY
	/// </summary>
	private const float ProgressBarsY = -46;

	/// <summary>
	/// プログレスバー実装位置の間隔
	/// </summary>
	private const float ProgresssBarGap = 20;

    /// <summary>
    /// プログレスバーを変動させるビュー
    /// </summary>
    class Level
    {
        //何も指示しない経過時間
        private float delta = 0;
        //動かすスピード
        private float speed;
        //プログレスバー停止判定
        private bool isFinish = false;
        //プログレスバーしない判定
        private bool isEnable = false;
        //レベル表示
        private bool dispLevel;

        /// <summary>
        /// level is an index into LevelTbl, which holds cumulative thresholds: LevelTbl[level-1] is
        /// where the current level starts and LevelTbl[level] is where the next one begins.
        /// </summary>
        private int level;
        /// <summary>
        /// maxExp is the target set by Start; the bar animates from exp toward it.
        /// </summary>
        private int maxExp;

        private IList<int> LevelTbl;

        /// <summary>
        /// コンストラクタルメソッド
        /// </summary>
        /// <param name="level">レベル</param>
        /// <param name="exp">経験値</param>
        /// <param name="name">カード名</param>
        /// <param name="levelTbl">レベルテーブル</param>
        internal Level(int level, int exp, string name, IList<int> levelTbl, UIProgressBar progressBar, bool dispLevel)
        {
		    this.dispLevel = dispLevel;
            this.level = level;
            this.exp = exp;
            this.name = name;
            this.LevelTbl = levelTbl;
            this.progressBar = progressBar;
            // With dispLevel false the label shows "0" here until Update replaces it with the name
            // and the current value.
            this.progressBar.spriteText.Text = name + (this.dispLevel ? level.ToString() : "0");
            // Draws the initial fill from the starting value before any animation runs.
            this.Update(exp);
        }

        /// <summary>
        /// 経験値プロパティ
        /// </summary>
        internal int exp
        {
            get;
            private set;
        }

        /// <summary>
        /// カード名プロパティ
        /// </summary>
        internal string name
        {
            get;
            private set;
        }

        /// <summary>
        /// プログレスバープロパティ
        /// </summary>
        internal UIProgressBar progressBar
        {
            get;
            private set;
        }

        /// <summary>
        /// プログレスバー動き開始メソッド
        /// </summary>
        /// <param name="maxExp">最大経験値</param>
        internal void Start(int maxExp)
        {
            this.maxExp = maxExp;
			
			const float barRate = 60.0f; //sec
			var baseSpeed = 1 / barRate;
            var mydelta = (this.maxExp - this.exp) * baseSpeed;
			
			// barRate 60 gives a base step of 1/60 per frame. A gap of 60 between exp and maxExp
			// gives mydelta 1 and a step of 1/60, so the bar takes 60 frames. Gaps above 120 are
			// clamped to a step of 0.005 (200 frames). Gaps below 18, including negative ones, are
			// clamped to 1/30 (30 frames).
			if (mydelta > 2) { this.speed =  baseSpeed * 0.3f; }
			else if (mydelta < 0.3f) { this.speed =  baseSpeed * 2f; }
			else { this.speed =  baseSpeed * mydelta; }	
			
            // The fill restarts at 0 and the label returns to the starting level; isEnable lets
            // UpdateProgress begin advancing.
            this.progressBar.Value = 0;
            this.progressBar.spriteText.Text = this.name + (this.dispLevel ? this.level.ToString() : "0");
            this.isEnable = true;
        }

        /// <summary>
        /// プログレスバー終了処理
        /// </summary>
        internal void Finish()
        {
            // isFinish makes UpdateProgress report the bar as done, and clearing isEnable stops it
            // from moving.
            this.isFinish = true;
            this.isEnable = false;
        }

        /// <summary>
        /// プログレスバー終了判定
        /// </summary>
        private void UpdateDelta()
        {
            // delta is the animation progress from 0 to 1. Once it reaches 1 it is held there and
            // the bar is finished.
            this.delta += speed;
            if (this.delta >= 1.0f)
            {
                this.Finish();
                this.delta = 1.0f;
            }
        }

        /// <summary>
        /// プログレスバー更新判定
        /// </summary>
        /// <param name="value">経験値</param>
        private void Update(float value)
        {
            // Without dispLevel the label shows the name and the current value rounded to a whole
            // number.
            if (!this.dispLevel)
                this.progressBar.spriteText.Text = name + " " + value.ToString("F0");
            int currenLv = 0;
            int nextLv = 0;

            // An index past the end of LevelTbl lands in the catch and finishes the bar. nextLv
            // then keeps 0, so any non-negative value takes the level-up branch below.
            try
            {
                currenLv = this.level == 0 ? 0 : this.LevelTbl[this.level - 1];
                nextLv = this.LevelTbl[this.level];
            }
            catch
            {
                this.Finish();
            }

            // At most one level is gained per call: the level rises and the bar is drawn empty,
            // and the next call measures against the new thresholds. With a table 0, 100, 250,
            // level 1 and value 150, this call moves to level 2 and draws 0. The next call uses
            // 100 and 250 and draws (150-100)/(250-100) = 0.33.
            if (value >= nextLv)
            {
                if (this.dispLevel)
                {
                    // With dispLevel, once level reaches the table count the label gains "(MAX)"
                    // and the level stops rising.
                    if (this.level >= LevelTbl.Count) { this.progressBar.spriteText.Text = name + this.level + "(MAX)"; }
                    else
                    {
                        ++this.level;
                        value = currenLv;
                        this.progressBar.spriteText.Text = this.name + this.level;
                    }
                }
                else
                {
                    ++this.level;
                    // 最大値の時はここは通らない
                    value = currenLv;
                }
            }

            // The fill is the share of the current level's span covered by value, and it never
            // goes below 0.
            value -= currenLv;
            nextLv -= currenLv;
            if (value < 0) { value = 0; }

            // From the table count onward the bar is shown full and the division is skipped.
            if (this.level >= LevelTbl.Count)
            {
                this.progressBar.Value = 1.0f;
                return;
            }

            this.progressBar.Value = (float)value / nextLv;
        }

        /// <summary>
        /// プログレスバー更新実行
        /// </summary>
        /// <returns>プログレスバー止まっているかどうか</returns>
        internal bool UpdateProgress()
        {
            // Bars that are not started or already finished do not move, but they still report
            // isFinish.
            if (this.progressBar != null && this.isEnable)
            {
                this.UpdateDelta();
                // Eases out from exp to maxExp: exp plus the gap times sin(pi/2 * delta). At delta
                // 0.5 this covers about 71% of the gap, and at 1 it reaches maxExp.
                var value = (float)(this.exp + ((this.maxExp - this.exp) * Math.Sin(3.14159265359 * this.delta * 90 / 180)));
                this.Update(value);
            }
            return this.isFinish;
        }
        
        /// <summary>
        /// Skipping jumps delta to 1, so value equals maxExp. Update is then repeated until the
        /// level stops changing, because each call gains at most one level, and Finish marks the
        /// bar done.
        /// </summary>
        public void FinishProgressBarDisp()
        {
            this.delta = 1.0f;
			var value = (float)(this.exp + ((this.maxExp - this.exp) * Math.Sin(3.14159265359 * this.delta * 90 / 180)));
			int prevLevel;
			do
			{
				prevLevel = this.level;
				this.Update(value);
			} while (this.level != prevLevel && this.level <= this.LevelTbl.Count);
			this.Finish();
        }
    }
    
	/// <summary>
	/// ベースカード画像を作成する
	/// </summary>
	/// <param name="pair">カード情報</param>
	/// <param name="pos">カード表示位置</param>
	/// <returns>ベースカードオブジェクト</returns>
	private GameObject CreateBaseCardIllust(CardMasterPair pair, Vector3 pos)
	{
		// Used for both the base and the material thumbnails; each one gets its own CardViewModel
		// holding its card.
		var baseCard = Instantiate(cardThumbnailPrefab) as GameObject;
		var cardComponent = baseCard.gameObject.GetComponent<CardThumbnailView>();
		var cvm = new CardViewModel();
		cvm.Card = pair.Card;
        cardComponent.SetData(cvm);
		cardComponent.SetStartCallBack(() => {
			cardComponent.Dispose();
		});

        //表示
        baseCard.transform.parent = base.transform;
        baseCard.transform.localPosition = pos;
        // Scaled to 1.2 in x and y, with z nearly flat.
        baseCard.transform.localScale = new Vector3(1.2f, 1.2f, 0.001f);

        return baseCard;
	}
	
	/// <summary>
	/// カードプレハブ
	/// </summary>
	[SerializeField]
	private GameObject cardThumbnailPrefab;
	
	/// <summary>
	/// 女神アニメーションレイヤ
	/// </summary>
	[SerializeField]
	private Animation goddessAnimation;

	/// <summary>
	/// リミットブレークエフェクトアニメーション
	/// </summary>
	[SerializeField]
	private Animation limitBreakAnimation;

	/// <summary>
	/// リミットブレーク合成かどうか
	/// </summary>
	private bool isLimitBreakUnion = false;

    /// 指示により進める経過時間管理用
    List<Level> skillOrg;
    /// <summary>
    /// skillOrg holds every bar in creation order: combat power first, then one per skill.
    /// execProgress is non-null only while the bars animate.
    /// </summary>
    List<Level> execProgress;

    /// <summary>
    /// プログレスバー実行中
    /// </summary>
    void Update()
	{
    	if (execProgress == null)
        { return; }

        // Count calls UpdateProgress on every bar each frame, so all bars advance together; the
        // result is how many of them are finished.
        var count = execProgress.Count(level => level.UpdateProgress());
        if (count >= execProgress.Count)
        {
            // Clearing execProgress stops further updates. EnableButton(true) shows next and hides
            // skip.
            execProgress = null;
            this.EnableButton(true);
        }
    }

    /// 次へボタン
    [SerializeField]
    private UIButton nextButton;

	/// 全てスキップボタン
	[SerializeField]
	private UIButton skipButton;

    /// <summary>
    /// 親パネルマネージャー
    /// </summary>
    [SerializeField]
    public UIPanelManager uiPanelManager;

    /// <summary>
    /// プログレスバーの高さ初期値
    /// </summary>
    float progressBarY;
	
	/// <summary>
	/// カード情報を表示する
	/// </summary>
	/// <param name="baseCardId">ベースカードのカードid</param>
	/// <param name="materialCardIds">素材のカードidの集合</param>
	public void SetData(int baseCardId, IEnumerable<int> materialCardIds)
	{
		var pair = GameModel.Current.Card.Cards.GetCardAndMaster(baseCardId);
        // Capacity is one combat power bar plus one bar per skill. The first bar's y is
        // ProgressBarsY raised by half the span of the skill bars: with two skills it is -46 +
        // 20/2 = -36, and the skill bars follow at -56 and -76.
        this.skillOrg = new List<Level>(pair.Card.Skill.Count + 1);

        // プログレスバーの高さの初期値(ギリギリ真ん中になるくらい)
        this.progressBarY = UnionAnimationView.ProgressBarsY + (((float)pair.Card.Skill.Count - 1) * UnionAnimationView.ProgresssBarGap / 2);
        
        // 戦闘力のランクテーブルを作成する
        var rankList = new List<int>();
        // Rank thresholds are read in order, and reading stops at the first null row.
        foreach(var row in GameModel.Current.Master.CombatPowerRanks)
        {
			if (row == null) { break; }
            rankList.Add(row.NextCombatPower);
        }		
		
        // 合成前の戦闘力
        int maxCP = pair.Card.BaseCombatPower;
        // 戦闘力プログレスバー追加
        AddProgressBar(GameModel.Current.Master.GetCombatPowerRank(maxCP), maxCP, pair.Master.CharacterName + TermDefinition.Instance.CombatPower, rankList, false);
                
        // スキルごとに同じ処理
        int skillCnt = 0;
        // Each skill table starts with 0 followed by the master's Exp values, so level 1 begins at
        // 0 in Level's cumulative lookup.
        foreach (var skill in pair.Card.Skill)
        {
			var skillMaster = GameModel.Current.Master.Skills.Data.Find(x => skill.SkillId == x.SkillId);
            string skillName = skillMaster.SkillName;
            
            var levelTable = new List<int>();
            levelTable.Add(0);
			levelTable.AddRange(skillMaster.Exp);
            // Skill bars show the level in their label (dispLevel true), while the combat power
            // bar shows its value instead.
            AddProgressBar(skill.SkillLevel, skill.SkillExp, TermDefinition.Instance.Skill + " : " + skillName + " LV ", levelTable, true);
            skillCnt++;
        }
        
        // 過去のイメージが残らないように、破棄いこない場合は破棄する。
		if (baseCardIllustObject != null) { Destroy(baseCardIllustObject); }
		// Thumbnails from a previous SetData are destroyed before new ones are made.
		if (materialCardIllustObject != null)
		{
			foreach (var toDestroy in materialCardIllustObject) { Destroy(toDestroy); }
		}
		
		// ベース，素材のカードのイメージを開く
		baseCardIllustObject = CreateBaseCardIllust(pair, new Vector3(-120f, UnionAnimationView.CardsY, CardsZ));
		
		// 素材カードのイメージの表示
		materialCardIllustObject = new List<GameObject>();
		// Material cards spread over 50 units leftward from x 145: with two materials the step is
		// 25, giving x 145 and 120. Each card's z is CardsZ + 0.01 * x, here -8.55 and -8.8, which
		// gives overlapping thumbnails a fixed depth order.
		float startX = 50.0f / materialCardIds.Count();
		float materialCardPosX = 145.0f;
		
		foreach (int materialCardId in materialCardIds)
		{
			var materialPair = GameModel.Current.Card.Cards.GetCardAndMaster(materialCardId);
			var materialCardObject = CreateBaseCardIllust(materialPair, new Vector3(materialCardPosX, CardsY, CardsZ - (0.01f * -materialCardPosX)));
			materialCardIllustObject.Add(materialCardObject);
			materialCardPosX -= startX;
		}
		
        //ボタンと文言設定
        nextButton.Text = TermDefinition.Instance.Next;
		skipButton.Text = TermDefinition.Instance.OpeningSkip;
        // The bars are not running yet, but next is already hidden and skip shown.
        EnableButton(false);

		// リミットブレーク合成判定
		isLimitBreakUnion = GameModel.Current.Card.Union.CheckLimitBreak(baseCardId, materialCardIds, true);
	}
	
	/// <summary>
	/// プログレスバーの追加処理
	/// </summary>
	/// <param name="level">現段の合成後のレベル表示値</param>
	/// <param name="exp">現段の合成後のゲージ表示値</param>
	/// <param name="name">プログレスバー上部に表示する名前</param>
	/// <param name="expTable">次の段に行くまでに必要な経験値の累計</param>
	private void AddProgressBar(int level, int exp, string name, List<int> expTable, bool dispLevel)
	{
		var obj = Instantiate(progressBarPrefab) as GameObject;
		obj.transform.parent = transform;
		// Each bar is placed at progressBarY, and the next one goes 20 units lower.
		obj.transform.localPosition = new Vector3(0, this.progressBarY, -1);
		this.progressBarY -= UnionAnimationView.ProgresssBarGap;

        // Level draws the initial fill in its constructor.
        this.skillOrg.Add(new Level(level, exp, name, expTable, obj.GetComponent<UIProgressBar>(), dispLevel));
    }
	
	/// <summary>
	/// プログレスバーを進める
	/// </summary>
	/// <param name="cardCharacter">合成後のカード情報</param>
	/// <param name="func">次へボタンが押されたときの関数</param>
	public void StartProgress(CardCharacter cardCharacter, Action func)
	{
		StartSkillProgress(cardCharacter, func);
	}
	
	/// <summary>
	/// 戦闘力とスキルのプログレスバーを開始する処理
	/// </summary>
	/// <param name="cardCharacter">合成後のカード情報</param>
	/// <param name="func">次へボタンが押されたときの関数</param>
	private void StartSkillProgress(CardCharacter cardCharacter, Action func)
	{
		int skillDispCount;
		//次へボタンの処理
        nextButton.SetInputDelegate((ref POINTER_INFO ptr) =>
        {
	        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
	        {
		        // Next tears down the bars and the animations, then runs func.
		        FinishSkillProgress(func);
	        }
		});

		// 最後まで飛ばすボタン
		skipButton.SetInputDelegate((ref POINTER_INFO ptr) =>
		{
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			{
				// Skip forces every running bar to its final value. On the next frame Update sees
				// them all finished and swaps the buttons.
				if (execProgress != null)
				{
					foreach (var level in execProgress)
					{
						level.FinishProgressBarDisp();
					}
				}
			}
		});
		
		//各プログレスバーの開始
        skillDispCount = -1;
        // The first entry is the combat power bar, aimed at the new base combat power. Each
        // following bar aims at the skill experience with the same index in cardCharacter.Skill.
        // Bars with no matching skill are left unstarted.
        foreach (var common in this.skillOrg)
        {
	        if (skillDispCount == -1)
	        {
		        // 戦闘力
		        common.Start(cardCharacter.BaseCombatPower);
	        }
	        else if (skillDispCount < cardCharacter.Skill.Count && cardCharacter.Skill[skillDispCount] != null)
	        {
		        // 各スキル
		        common.Start(cardCharacter.Skill[skillDispCount].SkillExp);
	        }
	        skillDispCount++;
        }
        
        // Assigning execProgress starts the per-frame updates in Update.
        this.execProgress = this.skillOrg;
	}
	
	/// <summary>
	/// スキル+バーの破棄
	/// </summary>
	/// <param name="func">次へボタンが押されたときの関数</param>
	private void FinishSkillProgress(Action func)
	{
		//アニメーション停止
		HideAnimations();
		
		// Each bar's GameObject is destroyed. The Level entries stay in skillOrg until the next
		// SetData replaces the list.
		foreach (var level in skillOrg)
		{
			Destroy(level.progressBar.gameObject);
		}
		// func is optional; DestroyProgressBar passes null.
		if (func != null) { func(); }		
	}
	
	/// <summary>
	/// プログレスバーを使用不可に
	/// </summary>
	public void DestroyProgressBar()
	{
		FinishSkillProgress(null);
	}

	/// <summary>
	/// スキル経験値が変化したかどうか
	/// </summary>
	/// <param name="cardCharacter">合成後のカード情報</param>
	/// <returns>変化したスキルがあればtrue</returns>
	private bool isSkillLevelup(CardCharacter cardCharacter)
	{
		int skillIndex = 0;
		foreach (var level in skillOrg)
		{
			if (skillIndex < cardCharacter.Skill.Count && cardCharacter.Skill[skillIndex] != null && level.exp != cardCharacter.Skill[skillIndex].SkillExp)
			{
				return true;
			}
			skillIndex++;
		}
		return false;
	}
	
	/// <summary>
	/// 入力判定非表示
	/// </summary>
	/// <param name="isEnabled">表示か非表示か</param>
	private void EnableButton(bool isEnabled)
	{
		// Next and skip are always in opposite states.
		nextButton.Hide(!isEnabled);
		skipButton.Hide(isEnabled);
	}
	
	/// <summary>
	/// カードアニメーション
	/// </summary>
	public void StartAnimation()
	{
		// The goddess sprite is unhidden and the limit break dots are made transparent before
		// playback. The limit break effect plays only if SetData judged this union a limit break.
		goddessAnimation.GetComponent<SimpleSprite>().Hide(false);

		// リミットブレークドットは表示しない
		this.HideLimitBreakMaterials();

		goddessAnimation.Play();
		// リミットブレークならドットアニメーションを表示する
		if (isLimitBreakUnion)
		{
			limitBreakAnimation.Play();
		}
	}
	
	/// <summary>
	/// アニメーションを停止して非表示にする
	/// </summary>
	private void HideAnimations()
	{
		goddessAnimation.Stop();
		limitBreakAnimation.Stop();

		goddessAnimation.GetComponent<SimpleSprite>().Hide(true);

		HideLimitBreakMaterials();
	}

	/// <summary>
	/// リミットブレイクのドット演出を非表示にする
	/// </summary>
	private void HideLimitBreakMaterials()
	{
		// シェーダーパラメータの変更
		foreach (Transform child in limitBreakAnimation.transform)
		{
			// A tint with alpha 0 makes each child of the limit break effect transparent.
			child.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.0f));
		}
	}
}
