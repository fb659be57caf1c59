/*
 * Reads bundled text assets in Awake and copies their settings into GameModel.Current. ReadData
 * splits an asset into non-empty lines and drops those that start with two slashes. ParseData
 * splits each line on the given separators and keeps only lines that give exactly two parts, as
 * key/value pairs. The main settings asset supplies URLs, language, asset version and several
 * flags, and the version asset supplies the client version from its first line. Three more assets
 * fill AppDriverSettingData, PartytrackSettingData and, when assigned, MobageSettingData.
 */
using System.Collections.Generic;  // Dictionary
using UnityEngine;  // TextAsset

public class ConfigReader : MonoBehaviour
{
    [SerializeField]
    public TextAsset settingData;
    [SerializeField]
    public TextAsset versionData;
    [SerializeField]
    public TextAsset appDriverSetting;
    [SerializeField]
    public TextAsset mobageSetting;
    [SerializeField]
    public TextAsset partytrackSetting;

    void Awake()
    {
        // config.orange
        var setting = ParseData(settingData, new char[] { ';' });

        // These keys are required. A missing base_url, notice_url, store_url, language or
        // asset_version throws KeyNotFoundException from the indexer and stops the rest of Awake.
        // ResetHtmlAndAPIBaseURL runs right after BaseURL is set.
        FennoRo.Models.GameModel.Current.Config.BaseURL = setting["base_url"];
        FennoRo.Models.GameModel.Current.ResetHtmlAndAPIBaseURL();
        FennoRo.Models.GameModel.Current.Config.NoticeURL = setting["notice_url"];
        FennoRo.Models.GameModel.Current.Config.StoreURL = setting["store_url"];
        FennoRo.Models.GameModel.Current.Config.Language = setting["language"];
        FennoRo.Models.GameModel.Current.Config.AssetVersion = setting["asset_version"];

        // version.dat
        FennoRo.Models.GameModel.Current.Config.ClientVersion = ReadData(versionData)[0];

        // appdriver_setting.dat
        var driver = ParseData(appDriverSetting, new char[] { ':' });
        // This asset uses ':' as its separator, unlike the ';' used by the others. All five keys
        // are required, and testMode and verboseMode must parse as bool.
        FennoRo.Models.GameModel.Current.Config.AppDriverSetting = new FennoRo.Models.GameModel.AppDriverSettingData(
            driver["siteID"],
            driver["sitekey"],
            driver["rewordID"],
            bool.Parse(driver["testMode"]),
            bool.Parse(driver["verboseMode"]));

        // partytrack_setting.dat
        var trackSetting = ParseData(partytrackSetting, new char[] { ';' });

        // Each tracking value starts at a default and is replaced only when its key is present. A
        // missing key is only logged, but a present value that is malformed still throws from
        // bool.Parse or int.Parse.
        bool enable = false;
        // デバッグログセット
        bool debugLog = false;
        // AppID 
        int appId = 0;
        // AppKey
        string appKey = string.Empty;
        // 登録したイベントIDがファイル読み込みにもなかったらエラーログ
        int registUserEventID = 0;
        int compTutorialEventID = 0;

        if (trackSetting.ContainsKey("Enable"))
        {
            enable = bool.Parse(trackSetting["Enable"]);
        }
        else
        {
            Debug.Log("Error / PartytrackSetting 'Enable' Key not found.");
        }

        if (trackSetting.ContainsKey("DebugLog"))
        {
            debugLog = bool.Parse(trackSetting["DebugLog"]);
        }
        else
        {
            Debug.Log("Error / PartytrackSetting 'DebugLog' Key not found.");
        }

        if (trackSetting.ContainsKey("AppId"))
        {
            appId = int.Parse(trackSetting["AppId"]);
        }
        else
        {
            Debug.Log("Error / PartytrackSetting 'AppId' Key not found.");
        }

        if (trackSetting.ContainsKey("AppKey"))
        {
            appKey = trackSetting["AppKey"];
        }
        else
        {
            Debug.Log("Error / PartytrackSetting 'AppKey' Key not found.");
        }

        if(trackSetting.ContainsKey("EventId_RegistUser"))
        {
            registUserEventID = int.Parse(trackSetting["EventId_RegistUser"]);
        }
        else
        {
            Debug.Log("Error / PartytrackSetting 'EventId_Registuser' Key not found.");
        }

        if(trackSetting.ContainsKey("EventId_CompleteTutorial"))
        {
            compTutorialEventID = int.Parse(trackSetting["EventId_CompleteTutorial"]);
        }
        else
        {
            Debug.Log("Error / PartytrackSetting 'EventId_CompleteTutorial' Key not found.");
        }

        FennoRo.Models.GameModel.Current.Config.PartytrackSetting = new FennoRo.Models.GameModel.PartytrackSettingData(enable, debugLog, appId, appKey, registUserEventID, compTutorialEventID);

        // TryGetValue sets stealthEnabled to null when the key is absent, so only the exact text
        // true enables stealth login. A value read as " true" from "is_stealth_login_enabled;
        // true" stays false, because ParseData does not trim.
        var stealthEnabled = "false";
        setting.TryGetValue("is_stealth_login_enabled", out stealthEnabled);
        FennoRo.Models.GameModel.Current.Config.IsStealthLoginEnabled = (stealthEnabled == "true");

        // The asset is optional. When it is assigned, all five keys are required and region and
        // server_mode must be integers.
        if( mobageSetting != null )
        {
            var mobage = ParseData(mobageSetting, new char[] { ';' });
            FennoRo.Models.GameModel.Current.Mobage.MobageSettingData = new FennoRo.Models.MobageSettingData(
                int.Parse(mobage["region"]),
                int.Parse(mobage["server_mode"]),
                mobage["consumer_key"],
                mobage["consumer_secret"],
                mobage["app_key"]
            );
        }

        string mobageMode = string.Empty;
        setting.TryGetValue("mobage_mode", out mobageMode);
        // Unlike stealth login, this check uses Contains, so " true" with a leading space still
        // turns the mode on. A missing or empty value gives false.
        if( string.IsNullOrEmpty(mobageMode) )
        {
            FennoRo.Models.GameModel.Current.MobageMode = false;
        }
        else
        {
            FennoRo.Models.GameModel.Current.MobageMode = mobageMode.Contains("true");
        }

        string myCardMode = string.Empty;
        setting.TryGetValue("is_mycard", out myCardMode);
        // Same Contains rule as mobage_mode.
        if( string.IsNullOrEmpty( myCardMode ) )
        {
            FennoRo.Models.GameModel.Current.IsMyCard = false;
        }
        else
        {
            FennoRo.Models.GameModel.Current.IsMyCard = myCardMode.Contains("true");
        }
    }

    // 該当ファイルの中身を、行毎に切ったSTRINGとして持ってくる
    List<string> ReadData(TextAsset asset)
    {
        // Splitting on both CR and LF with RemoveEmptyEntries removes CRLF endings and blank
        // lines, so only lines with content remain. Lines are not trimmed.
        var tmpList = new List<string>();

        var splitter = new char[]{ '\n', '\r' };
        var splitted = asset.text.Split(splitter, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string line in splitted)
        {
            // if line starts with '//', pass it

            if (line[0] == '/' && line[1] == '/')
            {
                continue;
            }

            // A line with spaces before its two slashes does not count as a comment and is kept.
            tmpList.Add(line);
        }

        return tmpList;
    }

    // 該当ファイルの中身を、keyとvalueとして二つに分けたDictionaryとして返す
    Dictionary<string, string> ParseData(TextAsset asset, char[] separators)
    {
        // With ';' as the separator, "base_url;x" gives key base_url and value x. "a;b;c" gives
        // three parts and is skipped, as is a line with no separator. Keys and values keep any
        // surrounding spaces.
        var data = new Dictionary<string, string>();

        var file = ReadData(asset);
        foreach (var line in file)
        {
            // config file format must be "parameter : value"
            string[] splitted = line.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);

            if (splitted.Length != 2)
            {
                continue;
            }

            // A key that appears twice makes Add throw.
            data.Add(splitted[0], splitted[1]);
        }

        return data;
    }
}
