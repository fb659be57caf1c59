/*
 * Defines the plain configuration containers that GameModel keeps in its Config property: server
 * URLs, language and version strings, a stealth-login flag and two settings structs for external
 * services. GameModel's constructor creates an empty ConfigData. Elsewhere in GameModel, BaseURL
 * feeds ResetHtmlAndAPIBaseURL, StoreURL is opened by the update-error dialog, and ClientVersion
 * is sent with the login and world-list requests.
 */
using UnityEngine;
using LitJson.Solleren;
using Solleren.IteratorTasks;
using Solleren.NativeCodes;
using FennoRo.Constant;
using FennoRo.Models.Kpi;
using FennoRo.RPC;


namespace FennoRo.Models
{
    public partial class GameModel
    {
        /// <summary>
        /// This is a value type, so reading the ConfigData field that holds it returns a copy.
        /// Setting a field on that copy leaves the stored config unchanged, so assign a whole new
        /// struct instead.
        /// </summary>
        public struct AppDriverSettingData
        {
            public string SiteId;
            public string SiteKey;
            public string RewordID;
            public bool TestMode;
            public bool VerboseMode;
            public AppDriverSettingData(string site_id, string site_key, string reword_id, bool test_mode, bool verbose_Mode)
            {
                this.SiteId = site_id;
                this.SiteKey = site_key;
                this.RewordID = reword_id;
                this.TestMode = test_mode;
                this.VerboseMode = verbose_Mode;
            }
        }

        /// <summary>
        /// This is also a value type, so the same copy-on-read rule applies when it is held in
        /// ConfigData.
        /// </summary>
        public struct PartytrackSettingData
        {
            public bool m_enable;
            public bool m_debugLog;
            public int m_appId;
            public string m_appKey;
            public int m_eventId_RegistUser;
            public int m_eventId_CompleteTutorial;

            public PartytrackSettingData(
                bool enable,
                bool debugLog,
                int  appId,
                string appKey,
                int eventId_RegistUser,
                int eventId_CompleteTutorial
                ) {
                this.m_enable = enable;
                this.m_debugLog = debugLog;
                this.m_appId = appId;
                this.m_appKey = appKey;
                this.m_eventId_RegistUser = eventId_RegistUser;
                this.m_eventId_CompleteTutorial = eventId_CompleteTutorial;
            }
        }

        /// <summary>
        /// ConfigData is a class, so every reader of GameModel.Config sees one shared, mutable
        /// instance.
        /// </summary>
        public class ConfigData
        {
            public string BaseURL;
            public string NoticeURL;
            public string StoreURL;

            public string Language;
            public string AssetVersion;
            public string ClientVersion;
            public AppDriverSettingData AppDriverSetting;
            public bool IsStealthLoginEnabled;
            public PartytrackSettingData PartytrackSetting;
        }

    }
}
