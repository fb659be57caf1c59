// The scene table: what Unity's scene files would hold, as the components on each scene's root
// objects in the order Unity wakes them. Every scene also holds the common objects.
using System;
using System.Collections.Generic;
using System.Linq;
using FennoRo.Models;

namespace FennoRo.Host
{
    public static class Scenes
    {
        public const string First = "Initialize";

        // The objects each scene holds besides its own (WebHookController wakes before CommonObject).
        public static readonly Type[] Common = { typeof(WebHookController), typeof(SceneChanger), typeof(Fader), typeof(CommonObject) };

        public class Scene
        {
            public Type[] Roots;
            public bool Footer;                // in-game scenes have the footer, whose Start fades the scene in
            public string[] Objects = { };     // other named objects of the scene that the code finds by name
            public Dictionary<string, int> Arrays = new Dictionary<string, int>();    // serialized arrays the scene fills: field -> length
            public Dictionary<string, string> Links = new Dictionary<string, string>();  // a field (path of fields) set to another object of the scene
            public string[] Inactive = { };    // objects saved inactive (panels and dialogs not shown yet), as paths under the root
            public string[] Panels = { };      // the panels of the scene's UIPanelManager, in index order, as paths under the root
            public Dictionary<string, Type[]> Components = new Dictionary<string, Type[]>();  // components of other objects: "Root/path/under/it" -> types
            public Dictionary<string, string> Fields = new Dictionary<string, string>();    // serialized fields (by name) of the scene's components -> "/Root/path" of a scene object, or a prefab path
        }

        // The card list and deck view under a deck scene's view (Deck, Union).
        static Dictionary<string, Type[]> DeckComponents(string root)
        {
            return new Dictionary<string, Type[]>
            {
                { root + "/deckViewGameObject", new[] { typeof(DeckView), typeof(CardDragView) } },
                { root + "/deckViewGameObject/cardListViewGameObject", new[] { typeof(CardListView) } },
                { root + "/deckViewGameObject/sortDialogPanel", new[] { typeof(SortDialogWindow) } },
            };
        }

        static Dictionary<string, string> DeckFields()
        {
            return new Dictionary<string, string>
            {
                { "cardPrefab", "Card/Prefabs/CardThumbnail" }, { "cardThumbnailPrefab", "Card/Prefabs/CardThumbnail" },
                { "listItemPrefab", "Common/Prefabs/SortListItem" }, { "panelManager", "/UIPanelManager" }, { "uiPanelManager", "/UIPanelManager" },
            };
        }

        public static readonly Dictionary<string, Scene> Table = new Dictionary<string, Scene>
        {
            { First, new Scene { Roots = new[] { typeof(SharedObject), typeof(ConfigReader), typeof(TermDefinition), typeof(WebHookController), typeof(SceneChanger), typeof(Fader), typeof(CommonObject), typeof(SoundManager), typeof(MobageListener), typeof(InitializeController) } } },
            { "Title", new Scene { Roots = new[] { typeof(TitleController), typeof(MobageButton), typeof(MobageLegalButton) } } },
            { "ForceLogin", new Scene { Roots = new[] { typeof(ForceLoginController) } } },
            { "WorldSelection", new Scene { Roots = new[] { typeof(WorldSelectionController) } } },
            { "WorldSwitching", new Scene { Roots = new[] { typeof(WorldSwitchingController) }, Footer = true } },
            { "UserRegistration", new Scene { Roots = new[] { typeof(RegisterNewWorldController) }, Objects = new[] { "UIPanelManager" },
                Links = { { "userNameEntryView.goddessSpeechView", "goddessSpeech" } },
                Inactive = new[] { "userNameEntryView", "locationSelectView", "userNameEntryView/userRegistrationConfirmDialog" },
                Panels = new[] { "goddessSpeech", "userNameEntryView", "locationSelectView" } } },
            { "CheckMobageLogin", new Scene { Roots = new[] { typeof(CheckMobageLogin) } } },
            { "MobageConfirmLogin", new Scene { Roots = new[] { typeof(MobageConfirmLoginController) } } },
            { "Campaign", new Scene { Roots = new[] { typeof(CampaignController) } } },
            { "LoginBonus", new Scene { Roots = new[] { typeof(LoginBonusPopup) }, Arrays = { { "itemDay", 5 } } } },
            { "City", new Scene { Roots = new[] { typeof(CityController) }, Footer = true } },
            { "ChargeCP", new Scene { Roots = new[] { typeof(ChargeCPController) }, Footer = true } },
            { "Deck", new Scene { Roots = new[] { typeof(InputProxy), typeof(CardDeckView), typeof(DeckInitializer) }, Footer = true,
                Objects = new[] { "UIPanelManager" }, Links = { { "deckView", "/CardDeckView" } }, Components = DeckComponents("CardDeckView"), Fields = DeckFields(),
                Inactive = new[] { "deckViewGameObject/sortDialogPanel", "costUpDailogGameObject", "unitSelectPanel" } } },
            { "Union", new Scene { Roots = new[] { typeof(InputProxy), typeof(UnionDeckView), typeof(DeckInitializer) }, Footer = true,
                Objects = new[] { "UIPanelManager" }, Links = { { "deckView", "/UnionDeckView" } },
                Components = new Dictionary<string, Type[]>(DeckComponents("UnionDeckView"))
                {
                    { "UnionDeckView/unionWindowGameObject", new[] { typeof(GeneralUnionWindow) } },
                    { "UnionDeckView/unionWarningObject", new[] { typeof(UnionWarningWindow) } },
                    { "UnionDeckView/unionAnimationPanel", new[] { typeof(UnionAnimationView) } },
                    { "UnionDeckView/unionResultWindowGameObject", new[] { typeof(UnionResultWindow) } },
                    { "UnionDeckView/skillSelectDailogGameObject", new[] { typeof(SkillSelectDialogWindow) } },
                    { "UnionDeckView/paymentDailogGameObject", new[] { typeof(PaymentDialogWindow) } },
                },
                Fields = new Dictionary<string, string>(DeckFields()) { { "unionWarningObject", "/UnionDeckView/unionWarningObject" }, { "unionDeckView", "/UnionDeckView" } },
                Inactive = new[] { "deckViewGameObject/sortDialogPanel", "unionWindowGameObject", "unionWarningObject", "unionAnimationPanel", "unionResultWindowGameObject",
                    "skillSelectDailogGameObject", "paymentDailogGameObject", "addSkillDeck" } } },
            { "UnionHistory", new Scene { Roots = new[] { typeof(UnionHistoryController) }, Footer = true } },
        };

        // What the prefab files hold that the code asks of a prefab's instance before it wakes: prefab path (":child/path"
        // for a child of it) -> its components.
        public static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
        {
            { "Common/Prefabs/CommonDialog", new[] { typeof(CommonDialogWindow) } },
            { "Card/Prefabs/CardThumbnail", new[] { typeof(CardThumbnailView) } },
            { "Card/Prefabs/CardThumbnail:Button", new[] { typeof(UIButton) } },
            { "Common/Prefabs/SortListItem", new[] { typeof(UIListItemContainer) } },
            { "Common/Prefabs/SortListItem:Radio", new[] { typeof(UIButton) } },
            { "Card/Prefabs/CardDetailPanel:StatusView", new[] { typeof(CardStatusView) } },
            { "Card/Prefabs/CardDetailPanel:SkillView", new[] { typeof(CardSkillView) } },
            { "Card/Prefabs/SkillOperatePanel", new[] { typeof(CardSkillOperateView) } },
            { "Card/Prefabs/SkillUnionAddPanel", new[] { typeof(CardSkillUnionAddPanelView), typeof(CardSkillUnionAddView) } },
            { "Card/Prefabs/SkillDetailItem", new[] { typeof(SkillDetail) } },
        };

        // Serialized prefab fields (by name) of the prefabs' components -> the prefab asset they name.
        public static readonly Dictionary<string, string> PrefabFields = new Dictionary<string, string>
        {
            { "skillOperatePanelPrefab", "Card/Prefabs/SkillOperatePanel" }, { "skillDetailItemPrefab", "Card/Prefabs/SkillDetailItem" },
            { "skillUnionAddPanelPrefab", "Card/Prefabs/SkillUnionAddPanel" }, { "cardSkillUnionAddPanel", "Card/Prefabs/SkillUnionAddPanel" },
        };

        // The serialized arrays a prefab fills: prefab path (":child/path") -> field -> length.
        public static readonly Dictionary<string, Dictionary<string, int>> PrefabArrays = new Dictionary<string, Dictionary<string, int>>
        {
            { "Card/Prefabs/CardDetailPanel:StatusView", new Dictionary<string, int> { { "statusList", 11 } } },
        };

        // The footer's menu in its prefab, in the order of the footer's scene indexes: item name -> the footer's method.
        public static readonly KeyValuePair<string, string>[] FooterMenu = new[]
        {
            "City", "Map", "Deck", "Quest", "Lot", "Union", "Duel", "Dungeon", "Report", "Alliance", "Mail", "Ranking", "Profile", "Help", "Shop", "InGameNews", "Title",
        }.Select(name => new KeyValuePair<string, string>(name, "On" + name + "Button")).ToArray();

        // Scenes the code names whose code is not in the first commit.
        public static readonly string[] NotInBuild = { "Quest", "Profile", "ProfileForMap", "Offer", "Option", "Opening", "MobageLogin", "LeagueDuel", "TakeOverWorld", "TakeOverUserRegistration" };
    }
}
