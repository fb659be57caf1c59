// The scene table: what Unity's scene files would hold, as the components on each scene's root
// objects in the order Unity wakes them. Every scene also holds the common objects.
using System;
using System.Collections.Generic;
using System.Linq;
using FennoRo.Models;

namespace FennoRo.Host
{
    /// <summary>
    /// Static data only: tables the host reads to rebuild each scene and prefab from types and
    /// paths. Its only behavior is in the small builders DeckHolds, DeckFields, WebPage and States.
    /// Table can use ReloadPrefab and DetailPanel although they are declared below it, because
    /// constants are compiled into each use; the static readonly fields, by contrast, are set in
    /// textual order when the class is first touched. Readonly fixes only each field's reference:
    /// the dictionaries, lists and arrays it holds can still be changed, and any change is seen by
    /// every later reader.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Name of the scene loaded first, and the key of its Table entry. Its Roots list the four
        /// Common types themselves, in the same order as Common, between TermDefinition and
        /// SoundManager, so SharedObject, ConfigReader and TermDefinition are placed to wake ahead
        /// of them.
        /// </summary>
        public const string First = "Initialize";

        // The objects each scene holds besides its own (WebHookController wakes before CommonObject).
        public static readonly Type[] Common = { typeof(WebHookController), typeof(SceneChanger), typeof(Fader), typeof(CommonObject) };

        public class Scene
        {
            /// <summary>
            /// Root component types in wake order. A path that begins with "/" names a root object
            /// by its component's type name, as "/MapController" or "/DeckInitializer", or names an
            /// entry of Objects, as "/MainCamera". In TakeOverCards, Deck and Union, InputProxy is
            /// listed first, so it wakes ahead of the deck views.
            /// </summary>
            public Type[] Roots;
            /// <summary>
            /// Set only in City, where the type is looked up by name with Assembly.GetType. That
            /// call returns null, not an exception, when CityController's assembly has no type of
            /// that name, and the array then holds one null element.
            /// </summary>
            public Type[] Before = { };        // roots that wake before the common objects and the others (a tutorial controller listening to them)
            /// <summary>
            /// Set by every WebPage scene and by most in-game ones, such as City, Map, Deck and
            /// Duel. The first scene, Title, and the registration and take-over scenes leave it
            /// false.
            /// </summary>
            public bool Footer;                // in-game scenes have the footer, whose Start fades the scene in
            /// <summary>
            /// Names only, with no component types. City lists MainCamera, PanelManager,
            /// SidePanelButtons and VillagePanelView, and its Holds then gives components to the
            /// two it addresses as "/MainCamera" and "/VillagePanelView".
            /// </summary>
            public string[] Objects = { };     // other named objects of the scene that the code finds by name
            public Dictionary<string, Type[]> Holds = new Dictionary<string, Type[]>();  // objects (paths) and the components they hold that the code doesn't add
            public Dictionary<string, string> Links = new Dictionary<string, string>();  // a field (path of fields) set to another object of the scene (a path of fields or objects; null: left empty)
            public Dictionary<string, object> Values = new Dictionary<string, object>();  // other values the scene file sets: field (path of fields) -> value
            /// <summary>
            /// Paths can be relative, as "userNameEntryView", or start at a root, as
            /// "/CardDeckView/unitSelectPanel". A child can be listed together with its inactive
            /// parent, as "userNameEntryView/userRegistrationConfirmDialog".
            /// </summary>
            public string[] Inactive = { };    // objects saved inactive (panels and dialogs not shown yet), as paths under the root
            /// <summary>
            /// Both path forms appear: bare names under the root in City, and paths from the root
            /// "/MapController/SidePanelManager" in Map.
            /// </summary>
            public string[] Hidden = { };      // EZ GUI panels of initial state HIDDEN: they wake with the scene and hide at their Start
            /// <summary>
            /// A panel's index is its position here. In UserRegistration "goddessSpeech" is 0,
            /// "userNameEntryView" 1 and "locationSelectView" 2; the last two also appear in
            /// Inactive, so a panel can be listed here while being saved inactive.
            /// </summary>
            public string[] Panels = { };      // the panels of the scene's UIPanelManager, in index order, as paths under the root
            /// <summary>
            /// Used only by Shop. There, four children of purchaseTypeSelectDialog (its text and
            /// three buttons) are placed under "purchaseTypeSelectDialog/view", one level deeper
            /// than their bare paths would put them.
            /// </summary>
            public Dictionary<string, string> Parents = new Dictionary<string, string>();  // an object the scene holds under another: path -> parent path, under the root
            /// <summary>
            /// Unlike Links, a key carries no object or component, so one entry reaches every
            /// component that has a field of that name. Union builds its table as a copy of
            /// DeckFields plus "unionWarningObject" and "unionDeckView", both scene objects under
            /// "/UnionDeckView".
            /// </summary>
            public Dictionary<string, string> Fields = new Dictionary<string, string>();    // serialized fields (by name) of any of the scene's components -> a scene object ("/Root/path") or a prefab ("@path")
        }

        // The card list and deck view under a deck scene's view (Deck, Union).
        static Dictionary<string, Type[]> DeckHolds(string root)
        {
            // Builds a fresh dictionary on each call, so a scene that copies and extends it never
            // shares an instance with another. root is joined as given: for "/CardDeckView" the
            // first key is "/CardDeckView/deckViewGameObject", holding DeckView and then
            // CardDragView. A null root joins as an empty string, giving keys that begin
            // "/deckViewGameObject".
            return new Dictionary<string, Type[]>
            {
                { root + "/deckViewGameObject", new[] { typeof(DeckView), typeof(CardDragView) } },
                { root + "/deckViewGameObject/cardListViewGameObject", new[] { typeof(CardListView) } },
                { root + "/deckViewGameObject/sortDialogPanel", new[] { typeof(SortDialogWindow) } },
            };
        }

        /// <summary>
        /// Returns a new dictionary on each call, so Deck and TakeOverCards each get their own, and
        /// Union copies it and adds two keys. Adding a key it already holds would throw
        /// ArgumentException while Table is being built, which fails the static initialization of
        /// the whole class.
        /// </summary>
        static Dictionary<string, string> DeckFields()
        {
            // Two pairs of field names lead to one target each, so components that name the same
            // reference differently all get it: "cardPrefab" and "cardThumbnailPrefab" lead to the
            // thumbnail prefab, and "panelManager" and "uiPanelManager" lead to "/UIPanelManager".
            // "listItemPrefab" stands alone.
            return new Dictionary<string, string>
            {
                { "cardPrefab", "@Card/Prefabs/CardThumbnail" }, { "cardThumbnailPrefab", "@Card/Prefabs/CardThumbnail" },
                { "listItemPrefab", "@Common/Prefabs/SortListItem" }, { "panelManager", "/UIPanelManager" }, { "uiPanelManager", "/UIPanelManager" },
            };
        }

        /// <summary>
        /// Keyed by scene name. The initializer calls Add, so a repeated name throws while the
        /// class is being initialized. Several names share a controller, as Profile and
        /// ProfileForMap or the three ChargeCP scenes, yet each entry gets its own Scene instance.
        /// Quest, WorldPresentBox and every WebPage scene link "reloadPrefab" to the same
        /// CommonReload prefab. Duel sets only cardThumbnailPrefab in its Fields, where Deck, Union
        /// and TakeOverCards take all of DeckFields.
        /// </summary>
        public static readonly Dictionary<string, Scene> Table = new Dictionary<string, Scene>
        {
            { First, new Scene { Roots = new[] { typeof(SharedObject), typeof(ConfigReader), typeof(TermDefinition), typeof(WebHookController), typeof(SceneChanger), typeof(Fader), typeof(CommonObject), typeof(SoundManager), typeof(MobageListener), typeof(InitializeController) } } },
            { "Title", new Scene { Roots = new[] { typeof(TitleController), typeof(MobageButton), typeof(MobageLegalButton) } } },
            { "ForceLogin", new Scene { Roots = new[] { typeof(ForceLoginController), typeof(DebugConsole) }, Holds = { { "loginButton", new[] { typeof(LoginButtonView) } } } } },
            { "WorldSelection", new Scene { Roots = new[] { typeof(WorldSelectionController) } } },
            { "WorldSwitching", new Scene { Roots = new[] { typeof(WorldSwitchingController) }, Footer = true } },
            { "UserRegistration", new Scene { Roots = new[] { typeof(RegisterNewWorldController) }, Objects = new[] { "UIPanelManager" },
                Links = { { "userNameEntryView.goddessSpeechView", "goddessSpeech" } },
                Inactive = new[] { "userNameEntryView", "locationSelectView", "userNameEntryView/userRegistrationConfirmDialog" },
                Panels = new[] { "goddessSpeech", "userNameEntryView", "locationSelectView" } } },
            { "TakeOverWorld", new Scene { Roots = new[] { typeof(TakeOverWorldController) }, Inactive = new[] { "noticePanel" } } },
            { "TakeOverCards", new Scene { Roots = new[] { typeof(InputProxy), typeof(TakeOverCardsController) },
                Holds = new Dictionary<string, Type[]>(DeckHolds("/TakeOverCardsController/deckView")) { { "/TakeOverCardsController/deckView/confirmPanelObject", new[] { typeof(TakeOverCardsConfirmationPanel) } } },
                Fields = DeckFields(), Values =
                {
                    { "/TakeOverCardsController/deckView/deckViewGameObject/cardListViewGameObject/cardPanelPrefab.CardPanel.posisionY", 136f },    // the list's row
                    { "/TakeOverCardsController/deckView/cardPanelPrefab.TakeOverCardsSelectionPanel.itemSpacingX", 80f },    // the slots below it
                },
                Inactive = new[] { "/TakeOverCardsController/deckView/deckViewGameObject/sortDialogPanel" } } },
            { "TakeOverConfirmation", new Scene { Roots = new[] { typeof(TakeOverConfirmationController) } } },
            { "TakeOverUserRegistration", new Scene { Roots = new[] { typeof(TakeOverUserRegistrationController) }, Objects = new[] { "UIPanelManager" },
                Links = { { "userNameEntryView.goddessSpeechView", "goddessSpeech" } },
                Inactive = new[] { "userNameEntryView", "locationSelectView", "userNameEntryView/userRegistrationConfirmDialog" },
                Panels = new[] { "goddessSpeech", "userNameEntryView", "locationSelectView" } } },
            { "CheckMobageLogin", new Scene { Roots = new[] { typeof(CheckMobageLogin) } } },
            { "MobageConfirmLogin", new Scene { Roots = new[] { typeof(MobageConfirmLoginController) } } },
            { "Campaign", new Scene { Roots = new[] { typeof(CampaignController) } } },
            { "LoginBonus", new Scene { Roots = new[] { typeof(LoginBonusPopup) } } },
            { "City", new Scene { Roots = new[] { typeof(CityController), typeof(HeaderView), typeof(NewInfoController), typeof(AdviceController), typeof(RecommendedAllianceController), typeof(VillageToTerritoryView) }, Footer = true,
                Before = new[] { typeof(CityController).Assembly.GetType("CityTutorialController") },    // an internal class; listens before CityController starts
                Objects = new[] { "MainCamera", "PanelManager", "SidePanelButtons", "VillagePanelView" },
                Holds =
                {
                    { "/MainCamera", new[] { typeof(UnityEngine.Camera), typeof(CameraController) } },
                    { "facilityOutlinePanel", new[] { typeof(FacilityOutlineView) } },
                    { "facilityDetailPanel", new[] { typeof(FacilityDetailView) } },
                    { "constructionPanel", new[] { typeof(ConstructionMenuView) } },
                    { "facilityQueuePanel", new[] { typeof(FacilityQueueView) } },
                    { "villageListPanel", new[] { typeof(VillageListView) } },
                    { "@City/Prefabs/ConstructionListItem:ConstructionButton", new[] { typeof(UIButton) } },
                    { "facilityOutlinePanel/FacilityDetailButton", new[] { typeof(UIButton) } },
                    { "/VillagePanelView", new[] { typeof(VillagePanelView) } },    // wakes after the panels' views, whose Start it would skip by hiding their panels
                },
                Links =
                {
                    { "panelManager", "/PanelManager" },
                    { "constructionPanel.ConstructionMenuView.ConstructionListItem", "@City/Prefabs/ConstructionListItem" },
                    { "constructionPanel.ConstructionMenuView.scrollList", "constructionPanel/FacilityMasterList" },    // the list the tutorial finds by name
                    { "facilityQueuePanel.FacilityQueueView.facilityQueue", "@City/Prefabs/FacilityQueueItem" },
                    { "villageListPanel.VillageListView.villageListItemPrefab", "@City/Prefabs/VillageListItem" },
                    { "battleQueuePanel.BattleQueueView.battleQueueItem", "@City/Prefabs/BattleQueueItem" },
                    { "/MainCamera.CameraController.targetCamera", "/MainCamera" },
                    { "battleQueuePanel.BattleQueueView.controller", null },
                    { "battleQueuePanel.BattleQueueView.sidePanelController", null },
                    { "battleQueuePanel.BattleQueueView.uiPanelManager", "/PanelManager" },
                    { "facilityOutlinePanel.FacilityOutlineView.detailButton", "facilityOutlinePanel/FacilityDetailButton" },
                    { "facilityQueuePanel.FacilityQueueView.sidePanelButtons", "/SidePanelButtons" },
                    { "villageListPanel.VillageListView.sidePanelButtons", "/SidePanelButtons" },
                    { "battleQueuePanel.BattleQueueView.sidePanelButtons", "/SidePanelButtons" },
                    { "/NewInfoController.NewInfoController.panelManager", "/PanelManager" },
                    { "/NewInfoController.NewInfoController.battleQueueView", "battleQueuePanel" },
                    { "/CityTutorialController.CityTutorialController.cityController", "/CityController" },
                    { "/CityTutorialController.CityTutorialController.panelManager", "/PanelManager" },
                    { "/CityTutorialController.CityTutorialController.facilityOutlineView", "facilityOutlinePanel" },
                },
                Hidden = new[] { "facilityOutlinePanel", "facilityDetailPanel", "facilityQueuePanel", "villageListPanel", "battleQueuePanel" } } },
            // the map: the camera over the tile views, the side panels under their manager (a child of MapController), the
            // tile outline, detail and sortie panels loaded from their prefabs; the tutorial controller listens before MapController starts
            { "Map", new Scene { Roots = new[] { typeof(TroopDispatchTutorialController), typeof(MapController), typeof(MapWholeView), typeof(TileOutlineAndDetailController), typeof(SortieController) }, Footer = true,
                Objects = new[] { "MainCamera", "SidePanelButtons" },
                Holds =
                {
                    { "/MainCamera", new[] { typeof(UnityEngine.Camera), typeof(CameraController) } },
                    { "/MapController/SidePanelManager", new[] { typeof(UIPanelManager), typeof(MapSidePanelController) } },
                    { "/MapController/SidePanelManager/villageListPanel", new[] { typeof(VillageListView) } },
                    { "/MapController/SidePanelManager/inputAxisPanel", new[] { typeof(MapSearchAxisPanel) } },
                    { "/MapController/SidePanelManager/battleQueuePanel", new[] { typeof(BattleQueueView) } },
                    { "/MapWholeView/miniMapObject", new[] { typeof(MiniMapView) } },
                },
                Links =
                {
                    { "mapController", "/MapController" },
                    { "sortieController", "/SortieController" },
                    { "/MapController.MapController.sidePanelController", "/MapController/SidePanelManager" },
                    { "/MapController.MapController.tileInformationPanelController", "/TileOutlineAndDetailController" },
                    { "/MainCamera.CameraController.targetCamera", "/MainCamera" },
                    { "/MapWholeView.MapWholeView.mapTile", "@Map/Prefabs/MapTile" },
                    { "/MapController/SidePanelManager.MapSidePanelController.mapWholeView", "/MapWholeView" },
                    { "/MapController/SidePanelManager.MapSidePanelController.sidePanelButtons", "/SidePanelButtons" },
                    { "/MapController/SidePanelManager/villageListPanel.VillageListView.sidePanelButtons", "/SidePanelButtons" },
                    { "/MapController/SidePanelManager/villageListPanel.VillageListView.villageListItemPrefab", "@Map/Prefabs/VillageListItem" },
                    { "/MapController/SidePanelManager/battleQueuePanel.BattleQueueView.sidePanelButtons", "/SidePanelButtons" },
                    { "/MapController/SidePanelManager/battleQueuePanel.BattleQueueView.battleQueueItem", "@Map/Prefabs/BattleQueueItem" },
                    { "@Map/Prefabs/BattleQueueItem.BattleQueueListItem.returnTroopsNowButtonPrefab", "@Map/Prefabs/ReturnTroopsNowButton" },
                },
                Values =
                {
                    { "/MainCamera.CameraController.targetCamera.m_Orthographic", true },
                    { "/MainCamera.CameraController.targetCamera.m_OrthographicSize", 160f },
                    { "@Map/Prefabs/MapTile.SimpleSprite.height", 128f },
                    { "@Map/Prefabs/MapTile.Animation.m_Animation", new UnityEngine.AnimationClip { name = "MapTileBlinker", length = 1f } },
                    { "/MapController/SidePanelManager/inputAxisPanel.MapSearchAxisPanel.inputTextX.numberOnly", true },
                    { "/MapController/SidePanelManager/inputAxisPanel.MapSearchAxisPanel.inputTextY.numberOnly", true },
                    // the detail panel's buttons and the tiles they show for
                    { DetailPanel + ".dispatchButton.buttonEnableStateList", States(MapDetailViewState.EmptyTerritory, MapDetailViewState.EnemyTerritory, MapDetailViewState.NpcTerritory, MapDetailViewState.AllianceTerritory, MapDetailViewState.OwnTerritory) },
                    { DetailPanel + ".dispatchButton.isEnableAlways", true },
                    { DetailPanel + ".levelUpButton.buttonEnableStateList", States(MapDetailViewState.OwnTerritory) },
                    { DetailPanel + ".destructionButton.buttonEnableStateList", States(MapDetailViewState.OwnTerritory) },
                    { DetailPanel + ".territoryToVillageButton.buttonEnableStateList", States(MapDetailViewState.OwnTerritory) },
                    { DetailPanel + ".villageToTerritoryButton.buttonEnableStateList", States(MapDetailViewState.OwnFort) },
                    { DetailPanel + ".controllVillageButton.buttonEnableStateList", States(MapDetailViewState.OwnFort, MapDetailViewState.OwnCastle) },
                    { DetailPanel + ".controllVillageButton.isEnableAlways", true },
                    { "/MapWholeView/miniMapObject.MiniMapView.frameObject.SimpleSprite.width", 200f },
                    { "/MapWholeView/miniMapObject.MiniMapView.frameObject.SimpleSprite.height", 200f },
                },
                Hidden = new[] { "/MapController/SidePanelManager/villageListPanel", "/MapController/SidePanelManager/inputAxisPanel", "/MapController/SidePanelManager/battleQueuePanel" } } },
            { "ChargeCP", new Scene { Roots = new[] { typeof(ChargeCPController) }, Footer = true, Inactive = new[] { "mycardController" } } },
            { "ChargeCP_Google", new Scene { Roots = new[] { typeof(ChargeCPController) }, Footer = true, Inactive = new[] { "mycardController" } } },
            { "ChargeCP_MyCard", new Scene { Roots = new[] { typeof(ChargeCPController) }, Footer = true, Values = { { "isMyCard", true } },
                Links = { { "mycardController.billingDialog", "mycardSelectCPController" }, { "mycardController.billingPurchaseDialog", "mycardSelectPurchaseController" },
                    { "mycardController.eWalletDialog", "mycardSelectPurchaseController" }, { "mycardSelectCPController.nextController", "mycardSelectPurchaseController" } } } },
            { "Shop", new Scene { Roots = new[] { typeof(ShopController) }, Footer = true,
                Parents = { { "purchaseTypeSelectDialog/dialogText", "purchaseTypeSelectDialog/view" }, { "purchaseTypeSelectDialog/googlePurchaseButton", "purchaseTypeSelectDialog/view" },
                    { "purchaseTypeSelectDialog/mycardPurchaseButton", "purchaseTypeSelectDialog/view" }, { "purchaseTypeSelectDialog/closeButton", "purchaseTypeSelectDialog/view" } } } },
            { "Lot", new Scene { Roots = new[] { typeof(LotController) }, Footer = true } },
            { "Activation", new Scene { Roots = new[] { typeof(ActivationController) }, Inactive = new[] { "platformSelectPanel" } } },
            { "Mail", WebPage(typeof(MailController)) },
            { "Help", WebPage(typeof(HelpController)) },
            { "InGameNews", WebPage(typeof(InGameNewsController)) },
            { "Alliance", WebPage(typeof(AllianceController)) },
            { "Report", WebPage(typeof(ReportController)) },
            { "Ranking", WebPage(typeof(RankingController)) },
            { "Social", WebPage(typeof(SocialController)) },
            { "Profile", WebPage(typeof(ProfileController)) },
            { "ProfileForMap", WebPage(typeof(ProfileController)) },
            { "Quest", new Scene { Roots = new[] { typeof(QuestController) }, Footer = true, Holds = { { "questNavigation", new[] { typeof(QuestNavigationController) } } },
                Links = { { "reloadPrefab", "@" + ReloadPrefab }, { "questNavigationController", "/QuestController/questNavigation" } }, Inactive = new[] { "questNavigation" },
                Values = { { "/QuestController/questNavigation/questNavigationPanelPrefab.UIPanel.deactivateAllOnDismiss", false } } } },    // its pages stay, counted
            { "WorldPresentBox", new Scene { Roots = new[] { typeof(WorldPresentBoxController) }, Links = { { "reloadPrefab", "@" + ReloadPrefab } } } },    // outside the world: no footer
            { "Dungeon", new Scene { Roots = new[] { typeof(DungeonController), typeof(DungeonTutorialController) }, Footer = true } },
            { "DungeonRewards", WebPage(typeof(DungeonRewardsController)) },
            { "UnitManager", WebPage(typeof(UnitManagerController)) },
            { "ManageTerritory", WebPage(typeof(ManageTerritoryController)) },
            { "StopAccountExplanation", new Scene { Roots = new[] { typeof(StopAccountExplanationController) } } },
            { "ClearUserLog", new Scene { Roots = new[] { typeof(ClearUserLogController) } } },
            // the design check: the URL panel, the debug display (log, frames per second, memory) and the web view test
            { "HtmlView", new Scene { Roots = new[] { typeof(HtmlViewController), typeof(MapDebugDisplay), typeof(CallUIWebViewTest) },
                Holds = { { "panel", new[] { typeof(UrlPanelController) } }, { "/MapDebugDisplay/fps", new[] { typeof(FramePerSecondDisplay) } }, { "/MapDebugDisplay/memory", new[] { typeof(MemoryUsageDisplay) } } },
                Links = { { "/MapDebugDisplay.MapDebugDisplay.button.scriptWithMethodToInvoke", "/MapDebugDisplay" } },
                Values = { { "/MapDebugDisplay.MapDebugDisplay.button.methodToInvoke", "OnDisplayButton" }, { "/MapDebugDisplay.MapDebugDisplay.button.stateNames", new[] { "Off", "On" } } } } },
            { "Deck", new Scene { Roots = new[] { typeof(InputProxy), typeof(CardDeckView), typeof(DeckInitializer) }, Footer = true,
                Objects = new[] { "UIPanelManager", "TutorialControllerForDeck", "TutorialControllerForDuel" },
                Links = { { "/DeckInitializer.DeckInitializer.deckView", "/CardDeckView" }, { "/CardDeckView/unitSelectPanel.DeckVillageListView.cardDeckView", "/CardDeckView" },
                    { "/CardDeckView/unitSelectPanel.DeckVillageListView.listItemPrefab", "@Common/Prefabs/CommonListItemButton" } },    // the village list's prefab
                Holds = new Dictionary<string, Type[]>(DeckHolds("/CardDeckView")) { { "/TutorialControllerForDeck", new[] { typeof(DeckTutorialController) } }, { "/TutorialControllerForDuel", new[] { typeof(DuelTutorialController) } },
                    { "/CardDeckView/unitSelectPanel", new[] { typeof(DeckVillageListView) } } },
                Fields = DeckFields(),
                Inactive = new[] { "/CardDeckView/deckViewGameObject/sortDialogPanel", "/CardDeckView/costUpDailogGameObject", "/CardDeckView/unitSelectPanel" } } },
            { "Union", new Scene { Roots = new[] { typeof(InputProxy), typeof(UnionDeckView), typeof(DeckInitializer) }, Footer = true,
                Objects = new[] { "UIPanelManager" }, Links = { { "/DeckInitializer.DeckInitializer.deckView", "/UnionDeckView" } },
                Holds = new Dictionary<string, Type[]>(DeckHolds("/UnionDeckView"))
                {
                    { "/UnionDeckView/unionWindowGameObject", new[] { typeof(GeneralUnionWindow) } },
                    { "/UnionDeckView/unionWarningObject", new[] { typeof(UnionWarningWindow) } },
                    { "/UnionDeckView/unionAnimationPanel", new[] { typeof(UnionAnimationView) } },
                    { "/UnionDeckView/unionResultWindowGameObject", new[] { typeof(UnionResultWindow) } },
                    { "/UnionDeckView/skillSelectDailogGameObject", new[] { typeof(SkillSelectDialogWindow) } },
                    { "/UnionDeckView/paymentDailogGameObject", new[] { typeof(PaymentDialogWindow) } },
                },
                Fields = new Dictionary<string, string>(DeckFields()) { { "unionWarningObject", "/UnionDeckView/unionWarningObject" }, { "unionDeckView", "/UnionDeckView" } },
                Inactive = new[] { "/UnionDeckView/deckViewGameObject/sortDialogPanel", "/UnionDeckView/unionWindowGameObject", "/UnionDeckView/unionWarningObject",
                    "/UnionDeckView/unionAnimationPanel", "/UnionDeckView/unionResultWindowGameObject", "/UnionDeckView/skillSelectDailogGameObject",
                    "/UnionDeckView/paymentDailogGameObject", "/UnionDeckView/addSkillDeck" } } },
            { "UnionHistory", new Scene { Roots = new[] { typeof(UnionHistoryController) }, Footer = true } },
            { "Duel", new Scene { Roots = new[] { typeof(DuelController), typeof(DuelView), typeof(DuelTutorialController) }, Footer = true,
                Links = { { "view", "/DuelView" } }, Fields = { { "cardThumbnailPrefab", "@Card/Prefabs/CardThumbnail" } } } },
            { "LeagueDuel", new Scene { Roots = new[] { typeof(LeagueDuelController) }, Footer = true } },
            { "DuelHistory", WebPage(typeof(DuelHistoryController)) },
            { "DuelPlayTable", WebPage(typeof(DuelPlayTableController)) },
        };

        // An in-game web page: the footer, and the reload object its controller shows on an error.
        static Scene WebPage(Type controller)
        {
            // Every call builds a separate Scene and Links dictionary, so the fourteen WebPage
            // rows share nothing that a change to one of them would reach. A null controller is
            // stored as it is, leaving Roots with one null element.
            return new Scene { Roots = new[] { controller }, Footer = true, Links = { { "reloadPrefab", "@" + ReloadPrefab } } };
        }

        /// <summary>
        /// Prefab path without the "@" that marks a prefab in Links. It is used bare as a key of
        /// Prefabs, mapped to CommonReloadObject, and prefixed with "@" wherever a field is linked
        /// to it.
        /// </summary>
        const string ReloadPrefab = "Common/Prefabs/CommonReload";

        const string DetailPanel = "@Map/Prefabs/MapTileDetailPanel.MapTileDetailView";

        /// <summary>
        /// Copies the arguments into a new List, in the order written:
        /// States(MapDetailViewState.OwnFort, MapDetailViewState.OwnCastle) gives [OwnFort,
        /// OwnCastle]. Each Values entry therefore holds its own list, not the params array. A call
        /// with no arguments gives an empty list, and an explicit null array makes ToList throw
        /// ArgumentNullException.
        /// </summary>
        static List<MapDetailViewState> States(params MapDetailViewState[] states)
        {
            return states.ToList();
        }

        // What the prefab files hold that the code asks of a prefab's instance before it wakes: prefab path (":child/path"
        // for a child of it) -> its components.
        public static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
        {
            { "Common/Prefabs/CommonDialog", new[] { typeof(CommonDialogWindow) } },
            { ReloadPrefab, new[] { typeof(CommonReloadObject) } },
            { "Facility/Prefabs/Facility", new[] { typeof(FacilityView) } },
            { "City/Prefabs/RecommendedAlliancePanel", new[] { typeof(UIPanel), typeof(RecommendedAllianceView) } },
            { "City/Prefabs/RecommendedAllianceItem", new[] { typeof(RecommendedAllianceItemView) } },
            { "Card/Prefabs/CardThumbnail", new[] { typeof(CardThumbnailView) } },
            { "Card/Prefabs/CardThumbnail:Button", new[] { typeof(UIButton) } },
            { "Common/Prefabs/SortListItem", new[] { typeof(UIListItemContainer) } },
            { "Common/Prefabs/SortListItem:Radio", new[] { typeof(UIButton) } },
            { "Card/Prefabs/CardDetailPanel:StatusView", new[] { typeof(CardStatusView) } },
            { "Card/Prefabs/CardDetailPanel:SkillView", new[] { typeof(CardSkillView) } },
            { "Card/Prefabs/SkillOperatePanel", new[] { typeof(CardSkillOperateView) } },
            { "Card/Prefabs/SkillUnionAddPanel", new[] { typeof(CardSkillUnionAddPanelView), typeof(CardSkillUnionAddView) } },
            { "Card/Prefabs/SkillDetailItem", new[] { typeof(SkillDetail) } },
            { "Duel/Prefabs/DuelReportPanel", new[] { typeof(UIPanel), typeof(DuelReportPanelView) } },
            { "Duel/Prefabs/DuelReportPanel:versusAnimation", new[] { typeof(DuelAnimation) } },
            { "Duel/Prefabs/DuelReportPanel:rankBattleCutInAnimation", new[] { typeof(DuelAnimation) } },
            { "Duel/Prefabs/DuelCardColumn", new[] { typeof(DuelCardColumn) } },
            { "Duel/Prefabs/DuelCardColumn:loadingIcon", new[] { typeof(PackedSprite) } },
            { "Duel/Prefabs/WinLosePanel", new[] { typeof(UIPanel), typeof(WinLosePanelView) } },
            { "Duel/Prefabs/WinLosePanel:winLoseSprite", new[] { typeof(DuelAnimation) } },
            { "Duel/Prefabs/DuelRankUpDownPanel", new[] { typeof(UIPanel), typeof(DuelRankUpDownPanelView) } },
            { "LeagueDuel/Prefabs/LeagueDuelResultPanel", new[] { typeof(UIPanel), typeof(LeagueDuelResultView) } },
            { "LeagueDuel/Prefabs/LeagueDuelFinalResultPanel", new[] { typeof(UIPanel), typeof(LeagueDuelFinalResultView) } },
            { "Common/Prefabs/TutorialGuide", new[] { typeof(TutorialView) } },
            { "Tutorial/Prefabs/GoddessBalloon", new[] { typeof(GoddessBalloonView) } },
            { "Tutorial/Prefabs/KeyQuestPanel", new[] { typeof(UIBistateInteractivePanel), typeof(KeyQuestPanel) } },
            { "Tutorial/Prefabs/KeyQuestFinishedPanel", new[] { typeof(UIBistateInteractivePanel), typeof(KeyQuestFinishedPanel) } },
        };

        // The animation clips of the prefabs whose end calls a function (an animation event): (object, clip; null for
        // the default clip) -> the function.
        public static readonly Dictionary<(string, string), string> AnimationEvents = new Dictionary<(string, string), string>
        {
            { ("Duel/Prefabs/DuelReportPanel:versusAnimation", null), "DuelVersusAnimationEnd" },
            { ("Duel/Prefabs/DuelReportPanel:rankBattleCutInAnimation", null), "DuelRankBattleCutInEnd" },
            { ("Duel/Prefabs/WinLosePanel:winLoseSprite", "DuelWin"), "DuelWinOrLoseAnimationEnd" },
            { ("Duel/Prefabs/WinLosePanel:winLoseSprite", "DuelLose"), "DuelWinOrLoseAnimationEnd" },
            { ("Tutorial/Prefabs/GoddessBalloon", "TutorialBalloonEnd"), "TutorialBalloonAnimationFinished" },
        };

        // Serialized prefab fields (by name) of the prefabs' components -> the prefab asset they name.
        public static readonly Dictionary<string, string> PrefabFields = new Dictionary<string, string>
        {
            { "skillOperatePanelPrefab", "@Card/Prefabs/SkillOperatePanel" }, { "skillDetailItemPrefab", "@Card/Prefabs/SkillDetailItem" },
            { "skillUnionAddPanelPrefab", "@Card/Prefabs/SkillUnionAddPanel" }, { "cardSkillUnionAddPanel", "@Card/Prefabs/SkillUnionAddPanel" },
            { "duelCardColumnPrefab", "@Duel/Prefabs/DuelCardColumn" },
        };

        // Serialized arrays and lists that the scene and prefab files fill: (component, field) -> length.
        public static readonly Dictionary<(Type, string), int> Arrays = new Dictionary<(Type, string), int>
        {
            { (typeof(LoginBonusPopup), "itemDay"), 5 },
            { (typeof(TakeOverConfirmationView), "tickets"), 3 },
            { (typeof(SortieTabController), "tabList"), 3 },
            { (typeof(SortieSimpleUnitView), "unitBases"), 3 },
            { (typeof(CardStatusView), "statusList"), 11 },
            { (typeof(HuntTimeSelectionView), "selectButtons"), 3 },
            { (typeof(DungeonTabController), "tabList"), 3 },
            { (typeof(DungeonSimpleUnitView), "unitBases"), 3 },
            { (typeof(DungeonReportView), "simpleGrowthList"), 3 },
            { (typeof(DungeonGrowthDetailView), "elems"), 3 },
            { (typeof(DungeonGrowthDetailElement), "beforeParamTexts"), 7 },
            { (typeof(DungeonGrowthDetailElement), "afterParamTexts"), 7 },
            { (typeof(DuelView), "unitPositions"), 3 },
            { (typeof(LeagueDuelResultView), "matchResults"), 3 },
            { (typeof(LeagueDuelFinalResultView), "leagueResults"), 3 },
        };

        // Components that come only with their own prefab, instantiated under another object when needed (the card detail's
        // troop production panel): no placeholder has them before.
        public static readonly Type[] OwnPrefabComponents = { typeof(TroopProductView) };

        // The footer's menu in its prefab, in the order of the footer's scene indexes: item name -> the footer's method.
        public static readonly KeyValuePair<string, string>[] FooterMenu = new[]
        {
            "City", "Map", "Deck", "Quest", "Lot", "Union", "Duel", "Dungeon", "Report", "Alliance", "Mail", "Ranking", "Profile", "Help", "Shop", "InGameNews", "Title",
        }.Select(name => new KeyValuePair<string, string>(name, "On" + name + "Button")).ToArray();

        // Scenes the code names whose code is not in the first commit.
        public static readonly string[] NotInBuild = { "Offer", "Option", "Opening", "MobageLogin" };
    }
}
