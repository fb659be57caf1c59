/*
 * Collects the application's shared values: ID and code constants, screen and panel sizes, scene
 * names, resource paths, shader names, asset name prefixes and color tags, plus UV rectangles that
 * select cells of texture sheets and a few static helpers. Scene-name constants double as keys of
 * SceneTitleTable and as entries of the tutorial-exempt list, so changing one string changes both
 * lookups. Static readonly tables are built once by the type initializer on first use of a
 * non-const member; const values are inlined into callers and do not run it. SceneTitleTable reads
 * TermDefinition.Instance there, so a failure surfaces as TypeInitializationException.
 */
namespace FennoRo.Constant
{
	using System;
	using System.Linq;
	using System.Collections.Generic;

	using UnityEngine;

	using Solleren.NativeCodes;
	using FennoRo.Views;

	/// <summary>アプリケーション定数</summary>
	public static class Constants
	{
		#region 各種ID情報
		/// <summary>OAuth・強制ログインで送る契約バージョン</summary>
		public const string Partner = FennoRo.RPC.ContractVersion.Version;

		/// <summary>集落属性コード（FennoRo.Map.VillageType）</summary>
		public const int VillageTypeCastle = 0;
		/// <summary>
		/// Village-type codes in this group are not consecutive: 0, 2, 4 and 5 are defined and 1
		/// and 3 have no constant, so codes should be compared for equality rather than treated as
		/// a range.
		/// </summary>
		public const int VillageTypeFortress = 2;
		/// <summary>
		/// Being const, this value is copied into every compiled caller; changing it means
		/// rebuilding each assembly that references it, or that assembly keeps using the old 4. The
		/// same holds for every const in this class.
		/// </summary>
		public const int VillageTypeCitadel = 4;
		/// <summary>魔石（属性を持つ集落）</summary>
		public const int VillageTypeMagicSt = 5;

		/// <summary>Supplyキューに表示しないダミー指定のID</summary>
		public const int DummyQueueId = 2147483647;

		/// <summary>ワールドマップのサイズ.</summary>
		public const int WorldMapSize = 1001;

		/// <summary>建設コストを0Gにするキャンペーンの無料軍団数</summary>
		public const int FreeConstructionNum = 2;

		/// <summary>建設コストを0Gにするキャンペーンの有料軍団数</summary>
		public const int ChargeConstructionNum = 5;

		/// <summary>有料軍団獲得に必要なデッキコスト消費数</summary>
		public const int ChargeUpDeckCostNum = 2;

		/// <summary>訓練兵訓練数の上限</summary>
		public const int TrainTroopsLimit = 10;

		/// <summary>集落ID初期値</summary>
		public const int UndefinedVillageId = -1;

		/// <summary>ユニットMasterID初期値</summary>
		public const int UndefinedUnitId = -1;

		/// <summary>カードMasterID初期値</summary>
		public const int UndefinedCardId = -1;

		/// <summary>NPCユーザーのID</summary>
		public const int NpcUserId = 1;

		/// <summary>NPCリーグのID</summary>
		public const int NpcAllianceId = 1;

		/// <summary>城内のID</summary>
		public const int FacilityHomePanelId = 1;

		/// <summary>ユーザー登録情報が有効な時間</summary>
		public const int UserRegistTimeOutTime = 120;

		/// <summary>画像情報が無い場合のID（仮置き））</summary>
		public const int UndefinedBackgroundId = 0;

		/// <summary>空地の画像ID</summary>
		public const int EmptyBackgroundId = 0;

		/// <summary>自分の城の画像ID</summary>
		public const int PlayerCastleBackgroundId = 1;

		/// <summary>自分の砦の画像ID</summary>
		public const int PlayerFortBackgroundId = 2;

		/// <summary>NPCの城の画像ID</summary>
		public const int NpcCastleBackgroundId = 3;

		/// <summary>NPCの砦の画像ID</summary>
		public const int NpcFortBackgroundId = 4;
		#endregion

		#region UI表示関係の定数
		/// <summary>フォームのデフォルトサイズ（横）</summary>
		public const float PixelWidth = 480;

		/// <summary>フォームのデフォルトサイズ（横）</summary>
        public const float WidePixelWidth = 568;
        
		/// <summary>フォームのデフォルトサイズ（縦）</summary>
		public const float PixelHeight = 320;

		/// <summary>集落拠点ページの横サイズ</summary>
		public const float VillagePanelWidth = PixelWidth * 2;

		/// <summary>集落拠点ページの横サイズ</summary>
		public const float WideVillagePanelWidth = 1136;

		/// <summary>集落拠点ページの縦サイズ</summary>
		public const float VillagePanelHeight = PixelHeight;

		/// <summary>jenkinsで呼び出すターゲットプラットフォームの記載（iOS）</summary>
		public const string TargetIPhone = "iPhone";

		/// <summary>jenkinsで呼び出すターゲットプラットフォームの記載（Android）</summary>
		public const string TargetAndroid = "Android";

		/// <summary>jenkinsで呼び出すターゲットプラットフォームの記載（ブラウザゲーム）</summary>
		public const string TargetHtml = "Html";

		/// <summary>エラーダイアログのカメラからのZ軸オフセット</summary>
		public const int ErrorDialogOffsetZFormCamera = 10;

		/// <summary>フェードスクリーンのカメラからのZ軸オフセット</summary>
		public const int FadeScreenOffsetZFormCamera = 20;

		/// <summary>チュートリアル進行ガイドのカメラからのZ軸オフセット</summary>
		public const int TutorialGuideOffsetZFormCamera = 30;

		/// <summary>共通ダイアログのカメラからのZ軸オフセット</summary>
		public const int CommonDialogOffsetZFormCamera = 40;

		/// <summary>カードの士気の最大値</summary>
		public const int CardMoraleMax = 100;

		/// <summary>
		/// Compile-time false, so a branch guarded by if (OffLimitBreak) is dead code at compile
		/// time and its body never runs until this value is changed and the callers are rebuilt.
		/// </summary>
		public const bool OffLimitBreak = false;

		/// <summary>
		/// メインのカメラの背景色。
		/// クライアント側に事情がありますが、この色から背景を動かさないでください。
		/// (演出を黒幕を隠す為の色)
		/// </summary>
		public static readonly UnityEngine.Color mainCameraBackgroundColor = new UnityEngine.Color(0, 0, 0);
		#endregion

		#region カバリーア(BCT)UI用
		/// <summary>デフォルトカラー。AccentColor</summary>
		public static UnityEngine.Color DefaultFontColor = new Color(0.18f, 0.11f, 0.21f, 1);

		/// <summary>Red, AccentColor</summary>
		public static UnityEngine.Color RedFontColor = new Color(1f, 0.235f, 0.235f, 1);

		/// <summary>ボタンの通常カラー</summary>
		public static UnityEngine.Color ButtonNormalFontColor = new Color(1, 1, 1, 0.78f);

		/// <summary>ボタンの無効カラー</summary>
		public static UnityEngine.Color ButtonDisabledFontColor = new Color(1, 1, 1, 0.2f);
		#endregion

		#region シーン名定義
		/// <summary>デフォルト画面名</summary>
		public const string DefaultScreenName = "DefaultScreen";

		/// <summary>アニメーション画面名</summary>
		public const string AnimationScreenName = "AnimationScreen";

		/// <summary>カード詳細のIllustマテリアル名</summary>
		public const string CardDetailIllustMaterialName =
			"CardDetailIllustMaterial";

		/// <summary>カードイラストマテリアル名</summary>
		public const string CardIllustMaterialName =
			"CardIllustMaterial";

		/// <summary>
		/// Title sound name passed around as a plain string; nothing in this class checks that a
		/// clip with this name exists, so a typo shows up only at the point of use.
		/// </summary>
		public const string BgmTitle = "LoN_opening_64";
		/// <summary>
		/// Looping title sound, named separately from BgmTitle, so the opening track and the loop
		/// can be changed independently.
		/// </summary>
		public const string BgmTitleLoop = "TSS_title_loop";
		/// <summary>
		/// The string names a battle track although the constant is called BgmCity; callers get
		/// whatever this string says, not what the identifier suggests.
		/// </summary>
		public const string BgmCity = "SoundBgm_Battle";
		/// <summary>
		/// Held as the text "1" rather than a number, so comparing it with another version has to
		/// be done as text or after parsing it.
		/// </summary>
		public const string AbsoluteAssetVersion = "1";

		/// <summary>
		/// Dotted key string; the identifier spells ID while the value spells WorldId, and only the
		/// value takes part at runtime, so keep the value unchanged when renaming the constant.
		/// </summary>
		public const string KeyCampaignInfoWorldID = "CampaignInfo.WorldId";

		/// <summary>シーン名</summary>
		public const string
			City				= "City",
			Map					= "Map",
			Deck				= "Deck",		// デッキ関連。
			Quest				= "Quest",
			Duel				= "Duel",
			DuelPlayTable		= "DuelPlayTable",
			DuelHistory			= "DuelHistory",
			LeagueDuel			= "LeagueDuel",
            Lot                 = "Lot",
			Union				= "Union",
			UnionHistory        = "UnionHistory",
			Report				= "Report",
			Alliance			= "Alliance",
			Mail				= "Mail",
			Ranking				= "Ranking",
			Profile				= "Profile",
			Help				= "Help",
			Shop				= "Shop",
			InGameNews			= "InGameNews",
			Title				= "Title",
			ChargeCP			= "ChargeCP",
			ChargeCP_Google		= "ChargeCP_Google",
			ChargeCP_MyCard		= "ChargeCP_MyCard",
			UnitManager			= "UnitManager",
			WorldSelection		= "WorldSelection",
			WorldSwitching		= "WorldSwitching",
			ClearUserLog		= "ClearUserLog",
			ForceLogin			= "ForceLogin",
			HtmlView			= "HtmlView",
			UserRegistration	= "UserRegistration",
			Option				= "Option",
			ManageTerritory		= "ManageTerritory",
			ProfileForMap		= "ProfileForMap",
			Opening             = "Opening",
			Dungeon				= "Dungeon",
			DungeonRewards		= "DungeonRewards",
            Activation          = "Activation",
            TakeOverWorld       = "TakeOverWorld",
			TakeOverConfirmation = "TakeOverConfirmation",
            TakeOverUserRegistration = "TakeOverUserRegistration",
            TakeOverCards       = "TakeOverCards",
			MobageLogin			= "MobageLogin",
			WorldPresentBox		= "WorldPresentBox",
			MobageConfirmLogin	= "MobageConfirmLogin",
			CheckMobageLogin	= "CheckMobageLogin",
			Offer				= "Offer",
            Campaign            = "Campaign";
		#endregion
		
		#region オブジェクト名定義
		/// <summary>チュートリアルを進行させるコアオブジェクト</summary>
		public const string TutorialControllerObjectName = "TutorialController";
		
		/// <summary>メッセージのガイドオブジェクト</summary>
		public const string TutorialGuideObjectName = "TutorialGuide";

		/// <summary>カード詳細パネルオブジェクト名</summary>
		public const string CardDetailPanelObjectName = "CardDetailPanel";
		#endregion

		#region Resourceフォルダアクセス用パス
		/// <summary>モバイル用ライティング無しのマテリアル名称へのパス</summary>
		public const string MobileUnlitMaterialPath =
			"Common/Materials/MobileUnlit";

		/// <summary>女神リソースへのパス</summary>
		public const string GoddessResourcesPath =
			"Illustration/Materials/Goddess";

		/// <summary>共通ダイアログPrefabの読み込みパス</summary>
		public const string CommonDialogPrefabPath =
			"Common/Prefabs/CommonDialog";

		/// <summary>共通吹き出しPrefabの読み込みパス</summary>
		public const string CommonBalloonPrefabPath =
			"Common/Prefabs/CommonBalloon";

		/// <summary>クエスト案内表示用Prefabの読み込みパス</summary>
		public const string QuestGuidePrefabPath =
			"Common/Prefabs/TutorialGuide";

		/// <summary>共通アイテム表示Prefabの読み込み</summary>
		public const string RewardItemPath =
			"Common/Prefabs/RewardItem";

		/// <summary>イラストマテリアルへのパス</summary>
		public const string CardDetailIllustMaterialPath =
			"Card/Materials/CardDetailIllust";

		/// <summary>イラストマテリアルへのパス</summary>
		public const string CardIllustMaterialPath =
			"Card/Materials/CardIllust";

		/// <summary>カードサムネイルへのパス</summary>
		public const string CardThumbnailMaterialPath =
			"Card/Materials/CardThumbnail";

		/// <summary>建設中Prefabへのパス</summary>
		public const string FacilityBuildAnimationPath =
			"Facility/Prefabs/BuildAnimation";
	
		/// <summary>施設Queue表示用Prefabへのパス</summary>
		public const string FacilityQueueLabelPrefabPath =
			"Facility/Prefabs/FacilityQueueLabel";

		/// <summary>推薦リーグパネル用Prefabへのパス</summary>
		public const string RecommendedAlliancePanelPrefabPath =
			"City/Prefabs/RecommendedAlliancePanel";
		
		/// <summary>推薦リーグ要素用Prefabへのパス</summary>
		public const string RecommendedAllianceItemPrefabPath =
			"City/Prefabs/RecommendedAllianceItem";
		
		/// <summary>施設用Prefabへのパス</summary>
		public const string FacilityPrefabPath =
			"Facility/Prefabs/Facility";

		/// <summary>施設アイコン用Prefabへのパス</summary>
		public const string FacilityMasterPrefabPath =
			"Facility/Prefabs/FacilityMenuMaster";

		/// <summary>カード詳細用Prefabへのパス</summary>
		public const string CardDetailPanelPrefabPath =
			"Card/Prefabs/CardDetailPanel";
		
		/// <summary>戦闘レポートパネル用Prefabへのパス</summary>
		public const string DuelReportPanelPrefabPath =
			"Duel/Prefabs/DuelReportPanel";
		
		/// <summary>リーグ対戦 中間結果パネル用Prefabへのパス</summary>
		public const string LeagueDuelResultPanelPrefabPath =
			"LeagueDuel/Prefabs/LeagueDuelResultPanel";

		/// <summary>リーグ対戦 最終結果パネル用Prefabへのパス</summary>
		public const string LeagueDuelFinalResultPanelPrefabPath =
			"LeagueDuel/Prefabs/LeagueDuelFinalResultPanel";
		#endregion

		#region UIShader名定義
		/// <summary>モバイル用ライティング無し(光源影あり)シェーダー名</summary>
		public const string MobileUnlitShaderName =
			"Mobile/Unlit (Supports Lightmap)";

		/// <summary>テクスチャを扱うライティング無しのシェーダー名</summary>
		public const string UnlitTextureShaderName =
			"Unlit/Texture";

		/// <summary>テクスチャを扱うライティング無しのカリング無しシェーダー名</summary>
		public const string UnlitTransparentShaderName =
			"Unlit/Transparent";
		#endregion UIShader名定義

		#region アセット名定義
		/// <summary>カードのイラストのアセット名</summary>
		public const string CardIllustAssetName = "CardIllust_";

		/// <summary>カード詳細のイラストのアセット名</summary>
		public const string CardDetailIllustAssetName = "CardDetail_";

		/// <summary>カードのサムネのアセット名</summary>
		public const string CardThumbnailAssetName = "CardThumb_";

		/// <summary>ダンジョン画像のアセット名</summary>
		public const string DungeonImageAssetName = "Dungeon_";
		#endregion
		
		#region テキスト装飾定義
		/// <summary>通常のカラータグ</summary>
		public const string DefaultFontColorTag = "[#24162A]";

		/// <summary>白のカラータグ</summary>
		public const string WhiteFontColorTag = "[#FFFFFF]";

		/// <summary>赤のカラータグ</summary>
		public const string RedFontColorTag = "[#FF3C3C]";

		/// <summary>表背景のカラータグ</summary>
		public const string ColumnBGColorTag = "[#675B6B]";

		/// <summary>ボーナスカラータグ</summary>
		public const string BonusFontColorTag = "[#E495FF]";

		/// <summary>マネタイズカラータグ</summary>
		public const string ManetizeFontColorTag = "[#FFBE00]";
		#endregion

		/// <summary>
		/// シーンのフレーム制御箇所のタイトルテーブル。
		/// 一つの注意点として、現在、シーンの数だけ定義がされているのだけれどの
		/// DBに設定されているタイトルを参照する、これ絡むキーはテキストデータのアドレスと一緒なので注意。
		/// </summary>
		public static readonly Dictionary<string, SceneTitle> SceneTitleTable = new Dictionary<string, SceneTitle>
		{
			{ "NonTitle",						new SceneTitle("", "")},				//Titleなし

			{ WorldSelection,					new SceneTitle(TermDefinition.Instance.Title_WorldSelection, TermDefinition.Instance.SubTitle_WorldSelection) },	// ワールドセレクション
			{ Shop,								new SceneTitle(TermDefinition.Instance.Title_Shop, TermDefinition.Instance.SubTitle_Shop) },						// ショップ
			{ ChargeCP,							new SceneTitle(TermDefinition.Instance.Title_ChargeCP, TermDefinition.Instance.SubTitle_ChargeCP) },				// クレジットチャージ
			{ "InitialCardSelection",			new SceneTitle(TermDefinition.Instance.Title_InitialCardSelection, TermDefinition.Instance.SubTitle_InitialCardSelection) },
			{ "LocationSelection",				new SceneTitle(TermDefinition.Instance.Title_LocationSelection, TermDefinition.Instance.SubTitle_LocationSelection) },
			{ "UserNameEntry",					new SceneTitle(TermDefinition.Instance.Title_PlayerNameEntry, TermDefinition.Instance.SubTitle_PlayerNameEntry) },
			{ Option,							new SceneTitle(TermDefinition.Instance.Title_Option, TermDefinition.Instance.SubTitle_Option) },					// オプション
			{ Duel,								new SceneTitle(TermDefinition.Instance.Title_Duel, TermDefinition.Instance.SubTitle_Duel) },						// バトル
			{ LeagueDuel,						new SceneTitle(TermDefinition.Instance.Title_LeagueDuel, TermDefinition.Instance.SubTitle_LeagueDuel) },
			{ ClearUserLog, 					new SceneTitle(TermDefinition.Instance.Title_ClearUserLog, "") },
			{ ForceLogin, 						new SceneTitle(TermDefinition.Instance.Title_ForceLogin, TermDefinition.Instance.SubTitle_ForceLogin) },
			{ Dungeon,							new SceneTitle(TermDefinition.Instance.Title_Dungeon, TermDefinition.Instance.SubTitle_Dungeon) },					// ダンジョン
            { Activation,						new SceneTitle(TermDefinition.Instance.Title_AccountSetting, TermDefinition.Instance.SubTitle_AccountSetting) },	// 連携設定
            { TakeOverWorld,					new SceneTitle(TermDefinition.Instance.Title_TakeOverWorld, TermDefinition.Instance.SubTitle_TakeOverWorld) },		// 連携設定
            { TakeOverConfirmation,		        new SceneTitle(TermDefinition.Instance.Title_TakeOverConfirmation, "") },											// 連携設定
            { TakeOverCards,                    new SceneTitle(TermDefinition.Instance.Title_TakeOverCards, "") },													// 連携設定
			{ "TakeOverCardsConfirmation",      new SceneTitle(TermDefinition.Instance.Title_TakeOverCardsConfirmation, "") },										// 連携設定
			{ WorldSwitching,					new SceneTitle(TermDefinition.Instance.Title_WorldSwitching, TermDefinition.Instance.SubTitle_WorldSwitching) },	// ワールド変更
		};
		
		#region エレメント定義
		/// <summary>エレメントタイプ</summary>
		public enum ElementType
		{
			/// <summary>火</summary>
			Element_Fire = 1,
			/// <summary>水</summary>
			Element_Water = 2,
			/// <summary>風</summary>
			Element_Wind = 3,
			/// <summary>土</summary>
			Element_Earth = 4,
			/// <summary>光</summary>
			Element_Light = 5,
			/// <summary>闇</summary>
			Element_Dark = 6,
		}
		#endregion

		/// <summary>
		/// 戦力ランクのUV
		/// </summary>
		public static readonly Rect[] CombatPowerRankIconUVs =
		{
			new Rect(0f, 0f, 80f / 700f, 32f / 382f),
			new Rect(80f / 700f, 0f, 80f / 700f, 32f / 382f),
			new Rect(160f / 700f, 0f, 80f / 700f, 32f / 382f),
			new Rect(240f / 700f, 0f, 80f / 700f, 32f / 382f),
			new Rect(320f / 700f, 0f, 80f / 700f, 32f / 382f),
		};
		/// <summary>
		/// Five equal cells on the row directly below CombatPowerRankIconUVs in the same sheet,
		/// normalised by 700 wide and 382 high; the y offset 32/382 equals one cell height, so the
		/// rows touch without a gap. Entry i starts at x = 80 * i / 700, so i = 2 gives 160/700,
		/// about 0.229. The same index picks the same column in both arrays, and nothing here
		/// clamps the index, so 5 or more throws IndexOutOfRangeException.
		/// </summary>
		public static readonly Rect[] AbilityRankIconUVs =
		{
			new Rect(0f, 32f / 382f, 80f / 700f, 32f / 382f),
			new Rect(80f / 700f, 32f / 382f, 80f / 700f, 32f / 382f),
			new Rect(160f / 700f, 32f / 382f, 80f / 700f, 32f / 382f),
			new Rect(240f / 700f, 32f / 382f, 80f / 700f, 32f / 382f),
			new Rect(320f / 700f, 32f / 382f, 80f / 700f, 32f / 382f),
		};

		/// <summary>
		/// 属性の画像のUV
		/// </summary>
		/// <remarks>
		/// 火：0f, 0f, 53 / 256f, 53 / 128f
		/// 水：53 / 256f, 0f, 53 / 256f, 53 / 128f
		/// 風：106 / 256f, 0f, 53 / 256f, 53 / 128f
		/// 土：159 / 256f, 0f, 53 / 256f, 53 / 128f
		/// 光：0f, 53 / 128f, 53 / 256f, 53 / 128f
		/// 闇：53 / 256f, 53 / 128f, 53 / 256f, 53 / 128f
		/// </remarks>
		public static readonly Rect[] ElementIconUVs = new Rect[]
		{
			new Rect(0f, 0f, 53f/256f, 53f/128f),
			new Rect(53f/256f, 0f, 53f/256f, 53f/128f),
			new Rect(106f/256f, 0f, 53f/256f, 53f/128f),
			new Rect(159f/256f, 0f, 53f/256f, 53f/128f),
			new Rect(0f, 53f/128f, 53f/256f, 53f/128f),
			new Rect(53f/256f, 53f/128f, 53f/256f, 53f/128f),
		};

		/// <summary>
		/// Private 8 by 8 grid of equal cells in row-major order: entry i has x = (i % 8) / 8 and y
		/// = (i / 8) / 8, so entry 10 is (2/8, 1/8) and entry 63 is (7/8, 7/8), covering the unit
		/// square exactly. The trailing comments are the indices. It is reachable only through
		/// GetFacilityUVs, which supplies the bounds check.
		/// </summary>
		static readonly Rect[] FacilityMasterUVs = new Rect[]
		{
			new Rect(0f, 0f, 1f / 8, 1f / 8),                          // 0
			new Rect(1f / 8, 0f, 1f / 8, 1f / 8),                      // 1
			new Rect(2f / 8, 0f, 1f / 8, 1f / 8),                      // 2
			new Rect(3f / 8, 0f, 1f / 8, 1f / 8),                      // 3
			new Rect(4f / 8, 0f, 1f / 8, 1f / 8),                      // 4
			new Rect(5f / 8, 0f, 1f / 8, 1f / 8),                      // 5
			new Rect(6f / 8, 0f, 1f / 8, 1f / 8),                      // 6
			new Rect(7f / 8, 0f, 1f / 8, 1f / 8),                      // 7
			new Rect(0f, 1f / 8, 1f / 8, 1f / 8),                      // 8
			new Rect(1f / 8, 1f / 8, 1f / 8, 1f / 8),                  // 9
			new Rect(2f / 8, 1f / 8, 1f / 8, 1f / 8),                  // 10
			new Rect(3f / 8, 1f / 8, 1f / 8, 1f / 8),                  // 11
			new Rect(4f / 8, 1f / 8, 1f / 8, 1f / 8),                  // 12
			new Rect(5f / 8, 1f / 8, 1f / 8, 1f / 8),                  // 13
			new Rect(6f / 8, 1f / 8, 1f / 8, 1f / 8),                  // 14
			new Rect(7f / 8, 1f / 8, 1f / 8, 1f / 8),                  // 15
			new Rect(0f, 2f / 8, 1f / 8, 1f / 8),                      // 16
			new Rect(1f / 8, 2f / 8, 1f / 8, 1f / 8),                  // 17
			new Rect(2f / 8, 2f / 8, 1f / 8, 1f / 8),                  // 18
			new Rect(3f / 8, 2f / 8, 1f / 8, 1f / 8),                  // 19
			new Rect(4f / 8, 2f / 8, 1f / 8, 1f / 8),                  // 20
			new Rect(5f / 8, 2f / 8, 1f / 8, 1f / 8),                  // 21
			new Rect(6f / 8, 2f / 8, 1f / 8, 1f / 8),                  // 22
			new Rect(7f / 8, 2f / 8, 1f / 8, 1f / 8),                  // 23
			new Rect(0f, 3f / 8, 1f / 8, 1f / 8),                      // 24
			new Rect(1f / 8, 3f / 8, 1f / 8, 1f / 8),                  // 25
			new Rect(2f / 8, 3f / 8, 1f / 8, 1f / 8),                  // 26
			new Rect(3f / 8, 3f / 8, 1f / 8, 1f / 8),                  // 27
			new Rect(4f / 8, 3f / 8, 1f / 8, 1f / 8),                  // 28
			new Rect(5f / 8, 3f / 8, 1f / 8, 1f / 8),                  // 29
			new Rect(6f / 8, 3f / 8, 1f / 8, 1f / 8),                  // 30
			new Rect(7f / 8, 3f / 8, 1f / 8, 1f / 8),                  // 31
			new Rect(0f, 4f / 8, 1f / 8, 1f / 8),                      // 32
			new Rect(1f / 8, 4f / 8, 1f / 8, 1f / 8),                  // 33
			new Rect(2f / 8, 4f / 8, 1f / 8, 1f / 8),                  // 34
			new Rect(3f / 8, 4f / 8, 1f / 8, 1f / 8),                  // 35
			new Rect(4f / 8, 4f / 8, 1f / 8, 1f / 8),                  // 36
			new Rect(5f / 8, 4f / 8, 1f / 8, 1f / 8),                  // 37
			new Rect(6f / 8, 4f / 8, 1f / 8, 1f / 8),                  // 38
			new Rect(7f / 8, 4f / 8, 1f / 8, 1f / 8),                  // 39
			new Rect(0f, 5f / 8, 1f / 8, 1f / 8),                      // 40
			new Rect(1f / 8, 5f / 8, 1f / 8, 1f / 8),                  // 41
			new Rect(2f / 8, 5f / 8, 1f / 8, 1f / 8),                  // 42
			new Rect(3f / 8, 5f / 8, 1f / 8, 1f / 8),                  // 43
			new Rect(4f / 8, 5f / 8, 1f / 8, 1f / 8),                  // 44
			new Rect(5f / 8, 5f / 8, 1f / 8, 1f / 8),                  // 45
			new Rect(6f / 8, 5f / 8, 1f / 8, 1f / 8),                  // 46
			new Rect(7f / 8, 5f / 8, 1f / 8, 1f / 8),                  // 47
			new Rect(0f, 6f / 8, 1f / 8, 1f / 8),                      // 48
			new Rect(1f / 8, 6f / 8, 1f / 8, 1f / 8),                  // 49
			new Rect(2f / 8, 6f / 8, 1f / 8, 1f / 8),                  // 50
			new Rect(3f / 8, 6f / 8, 1f / 8, 1f / 8),                  // 51
			new Rect(4f / 8, 6f / 8, 1f / 8, 1f / 8),                  // 52
			new Rect(5f / 8, 6f / 8, 1f / 8, 1f / 8),                  // 53
			new Rect(6f / 8, 6f / 8, 1f / 8, 1f / 8),                  // 54
			new Rect(7f / 8, 6f / 8, 1f / 8, 1f / 8),                  // 55
			new Rect(0f, 7f / 8, 1f / 8, 1f / 8),                      // 56
			new Rect(1f / 8, 7f / 8, 1f / 8, 1f / 8),                  // 57
			new Rect(2f / 8, 7f / 8, 1f / 8, 1f / 8),                  // 58
			new Rect(3f / 8, 7f / 8, 1f / 8, 1f / 8),                  // 59
			new Rect(4f / 8, 7f / 8, 1f / 8, 1f / 8),                  // 60
			new Rect(5f / 8, 7f / 8, 1f / 8, 1f / 8),                  // 61
			new Rect(6f / 8, 7f / 8, 1f / 8, 1f / 8),                  // 62
			new Rect(7f / 8, 7f / 8, 1f / 8, 1f / 8),                  // 63
		};
	

		/// <summary>
		/// Maps a facility ID to its cell in FacilityMasterUVs by shifting it to a zero-based
		/// index; any ID whose index falls outside the 64 entries gets entry 0 instead of an
		/// exception.
		/// </summary>
		public static Rect GetFacilityUVs(int facilityId)
		{
			// Example: facilityId 205 gives index 5, the cell at (5/8, 0). An ID of 200 and every
			// out-of-range ID share the same cell, so entry 0 cannot tell them apart. In the
			// default unchecked context a very negative ID wraps to a large positive index, which
			// the upper-bound test below still rejects.
			int index = facilityId - 200;
			// Both bounds are needed: index below 0 covers IDs under 200, such as 110 giving -90,
			// and Length <= index covers 264 and above.
			if (index < 0 || FacilityMasterUVs.Length <= index)
			{
				// Falls back rather than throwing, so callers always receive a rectangle inside
				// the sheet.
				return FacilityMasterUVs[0];
			}

			// Here index lies in 0 to 63 inclusive.
			return FacilityMasterUVs[index];
		}


		/// <summary>
		/// Returns true when sceneName equals one of the listed scene names by exact,
		/// case-sensitive ordinal comparison; null, empty or unknown names return false.
		/// </summary>
		public static bool IsIgnoreTutorialForceChangeScenes(string sceneName)
		{
			// The array is rebuilt on every call and holds 14 scene constants; this list is
			// separate from SceneTitleTable, so exempting another scene means adding its constant
			// here.
			string[] ignoreTutorialScenes = new string[]
			{
				Quest,
				Lot,
				Report,
				Alliance,
				Mail,
				Ranking,
				Profile,
				Help,
				UnitManager,
				ManageTerritory,
				Union,
				UnionHistory,
				WorldSwitching,
				MobageConfirmLogin
			};

			// Any stops at the first match; for example "Mail" matches the fifth entry and returns
			// true, while "City" is checked against all 14 entries and returns false.
			return ignoreTutorialScenes.Any(x => x == sceneName);
		}

		/// <summary>施設のアニメーションパラメータテーブル</summary>
		/// <remarks>施設のIDをキーにする</remarks>
		public static readonly Dictionary<int, FacilityAnimationParameters> FacilityAnimationParametersTable =
		new Dictionary<int, FacilityAnimationParameters>
		{
			{ 0, null },
			{ 100, null},
			{ 101, null},
			{ 102, null},
			{ 110, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 倉庫模様
			{ 111, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 倉庫模様
			{ 112, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 倉庫模様
			{ 120, null},
			{ 130, null},
			{ 200, null},
			{ 201, null},
			{ 202, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 十字軍
			{ 203, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 十字軍
			{ 204, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 資料館
			{ 205, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 資料館
			{ 206, new FacilityAnimationParameters(width:4, commonInterval:5)},				// ガウスキャノン設
			{ 207, new FacilityAnimationParameters(width:4, commonInterval:5)},				// ガウスキャノン設
			{ 208, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 天からの忍び足
			{ 209, null},
			{ 210, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 守護教義
			{ 211, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 守護教義（二層目)
			{ 212, new FacilityAnimationParameters(width:4, commonInterval:5)},				// 光芒掲揚
			{ 213, new FacilityAnimationParameters(width:4, commonInterval:5)},				// 光芒掲揚
			{ 214, null},
			{ 215, null},
			{ 216, null},
			{ 217, null},
			{ 218, null},
			{ 219, null},
			{ 220, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 聖剣
			{ 221, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 壁
			{ 222, null},
			{ 223, null},
			{ 224, null},
			{ 225, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 憩いの庭
			{ 226, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 制御装置
			{ 227, new FacilityAnimationParameters(width:4, commonInterval:5)},				// 遥望防御装置(1, 2)
			{ 228, new FacilityAnimationParameters(width:4, commonInterval:5)},				// 遥望防御装置(3, 4)
			{ 229, null},
			{ 230, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 迎撃用小型遥望装置
			{ 231, new FacilityAnimationParameters(width:4, commonInterval:5)},				// サポート用中型遥望装置
			{ 232, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 制御用炉心
			{ 233, new FacilityAnimationParameters(width:4, commonInterval:5)},				// 男と女のサイバーポッド(陸)
			{ 234, new FacilityAnimationParameters(width:8, commonInterval:5)},				// 脳のトルネード
			{ 235, null},
			{ 236, null},
			{ 237, new FacilityAnimationParameters(width:4, commonInterval:5)},				// オチビ電こうのん
			{ 238, null},
			{ 239, new FacilityAnimationParameters(width:4, commonInterval:5)},				// ひだまり男と女のサイバーポッド(海)
			{ 240, new FacilityAnimationParameters(width:8, commonInterval:5)},				// そらおんな
		};

		/// <summary>
		/// マップアイコンのPosition
		/// </summary>
		/// <remarks>
		/// <para>マップチップ画像の左上から下への形なので注意してください。</para>
		/// </remarks>
		public static readonly Dictionary<MapTileSpriteType, Rect> MapTileSpritePositionsTable = new Dictionary<MapTileSpriteType, Rect>
		{
			{ MapTileSpriteType.Base,				new UnityEngine.Rect(0f,              0f, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Block,				new UnityEngine.Rect(0.125f,          0f, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Barren,				new UnityEngine.Rect(0.25f,           0f, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Plain1,				new UnityEngine.Rect(0.375f,          0f, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Plain2,				new UnityEngine.Rect(0.5f,            0f, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Gold1,				new UnityEngine.Rect(0.625f,          0f, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Gold2,				new UnityEngine.Rect(0.75f,           0f, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Gold3,				new UnityEngine.Rect(0.875f,          0f, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Mana1,				new UnityEngine.Rect(0f,           0.5f/2, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Mana2,				new UnityEngine.Rect(0.125f,       0.5f/2, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Mana3,				new UnityEngine.Rect(0.25f,        0.5f/2, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Composite1,			new UnityEngine.Rect(0.375f,       0.5f/2, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Composite2,			new UnityEngine.Rect(0.5f,         0.5f/2, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Composite3,			new UnityEngine.Rect(0.625f,       0.5f/2, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Crystal,			new UnityEngine.Rect(0.75f,        0.5f/2, 1f/8, 0.5f/2) },
			{ MapTileSpriteType.Fort1,				new UnityEngine.Rect(0f,           0.5f,   1f/8, 0.5f/2) },
			{ MapTileSpriteType.Fort2,				new UnityEngine.Rect(0.125f,       0.5f,   1f/8, 0.5f/2) },
			{ MapTileSpriteType.Fort3,				new UnityEngine.Rect(0.25f,        0.5f,   1f/8, 0.5f/2) },
			{ MapTileSpriteType.Castle1,			new UnityEngine.Rect(0.375f,       0.5f,   1f/8, 0.5f/2) },
			{ MapTileSpriteType.Castle2,			new UnityEngine.Rect(0.5f,         0.5f,   1f/8, 0.5f/2) },
			{ MapTileSpriteType.Castle3,			new UnityEngine.Rect(0.625f,       0.5f,   1f/8, 0.5f/2) },
			{ MapTileSpriteType.NpcFort,			new UnityEngine.Rect(0.75f,        0.5f,   1f/8, 0.5f/2) },
			{ MapTileSpriteType.NpcCastle,			new UnityEngine.Rect(0.875f,       0.5f,   1f/8, 0.5f/2) },
			{ MapTileSpriteType.NpcCitadel,			new UnityEngine.Rect(0.625f,       0.75f,  1f/8, 0.5f/2) },
		};

		/// <summary>小数点ｎ位以下を切り捨てるメソッド</summary>
		public static double ToRoundDown(double value, int digits)
		{
			// 10**n
			double pow = Math.Pow(10, digits);
			
			// 切り捨て
			return (value > 0) ? Math.Floor(value * pow) / pow
				: Math.Ceiling(value * pow) / pow;
		}

		/// <summary>
		/// Width over height of the current screen, read on every call, so a rotation or resize
		/// changes the result; e.g. 1136 by 640 gives 1.775, while the 480 by 320 default size
		/// gives 1.5.
		/// </summary>
		public static float GetAspectRatio()
		{
			// Both sides are cast to float so the division is not integer division, which would
			// turn 1.775 into 1. With a height of 0 the float division yields Infinity or NaN
			// rather than throwing.
			return (float)Screen.width / (float)Screen.height;
		}

		/// <summary>時間を返します。</summary>
		public static string getTimeSpanString(TimeSpan span)
		{
			// Any negative span, however small, is shown as zero time; without this check a span
			// of minus one second would format as "00:00:-01".
			if (span.Ticks < 0)
			{
				// Same text that a zero span produces through the format below.
				return "00:00:00";
			}
			// Days are folded into the hour field, so 1 day 2 h 3 min 4 s gives "26:03:04"; d2
			// only pads to at least two digits, so 100 hours or more prints three or more.
			// Milliseconds are dropped, not rounded: 59.9 s shows as 59.
			return string.Format("{0:d2}:{1:d2}:{2:d2}",span.Days*24+span.Hours,span.Minutes,span.Seconds);
		}

		/// <summary>
		/// メモリサイズから端末制限に該当するかどうかを判定する.
		/// </summary>
		/// <returns>該当する場合にtrue.</returns>
		public static bool Noncompliant()
		{
			// Threshold kept as a local value inside this method rather than among the class
			// constants; a memory reading below it marks the device as non-compliant.
			int limit = 283115520;
			// Read through the native binding on each call; nothing here caches the result.
			uint totalMemory = SystemBinding.GetMemorySize();

			// uint compared with int: C# widens both to long, so the comparison is exact for every
			// uint value; a reading equal to the limit counts as compliant.
			return totalMemory < limit;
		}
	}
}
