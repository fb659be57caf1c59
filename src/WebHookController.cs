/*
 * Receives named notifications from the native side and from the WebView, each as a single string
 * argument, and either applies them to GameModel state or relays them. Awake registers this
 * component as the game model's native hook. Handlers that only relay pass their hook name and
 * argument to OnReceived, which logs them in debug builds and raises MessageReceived for
 * subscribers. Several payloads arrive URL-escaped and are unescaped before JSON parsing.
 */
using LitJson.Solleren;

using System;
using UnityEngine;

using Solleren.IteratorTasks;

using FennoRo.Models;
using FennoRo.Models.Tasks;

using FennoRo.RPC;

public class WebHookController : MonoBehaviour, INativeHook
{
    /// <summary>
    /// Raised with the hook name and the raw argument for every relayed notification.
    /// </summary>
    public event System.Action<string, string> MessageReceived;

    void Awake ()
    {
        var gameModel = GameModel.Current;
        ((IGameModelInitializer)gameModel).SetNativeHook(this);
    }

    /// <summary>
    /// WebViewを閉じる
    /// </summary>
    /// <param name="msg">
    /// 閉じる対象("true":Webviewのみ閉じる,"all":オーバーレイ処理も含めて)
    /// </param>
	void WebViewClose(string msg)
    {
        // Only "true" or "all" close the WebView; any other value is still relayed, so listeners
        // can react.
        if (msg == "true" || msg == "all")
        {
            GameModel.Current.WebViewController.Close();
        }
        this.OnReceived("Web" + "View" + "Cl" +"ose",msg);
	}
	void SceneBack(string isBack)
	{
        GameModel.Current.SceneChanger.Back();
        this.OnReceived("Scen" + "eBac"+"k", string.Empty);
    }

    void CardListUpdate(string msg)
    {
        var card = GameModel.Current.Card;
        card.Cards.Invalidate();
        this.OnReceived("CardL" + "istU" + "pdate", string.Empty);
    }

	// 端末のWebViewからの読み込み完了・失敗の通知
	void WebViewLoadFinished(string url)
	{
        this.OnReceived("WebViewLoadFinished", url);
	}

	void WebViewLoadError(string error)
	{
        // Listeners hear of the failure first; then the WebView closes and a network error goes
        // through the common RPC error handling.
        this.OnReceived("WebViewLoadError", error);
        GameModel.Current.WebViewController.Close();
        GameModel.Current.HandleRpcoderException(new RpcoderException("RETENTION", TermDefinition.Instance.NetworkError));
	}

	void SetLoginToken(string loginToken)
	{
        this.OnReceived("Set"+"Logi"+"nTok"+"en", loginToken);
	}

	void Agreement(string agreement)
	{
        this.OnReceived("Agreement",agreement);
	}

	void ReceivedActivation(string activation)
	{
        this.OnReceived("Rece"+"ivedA"+"ctiva"+"tion",activation);
	}

	void MyCardResult(string status)
	{
        this.OnReceived("My"+"Card"+"Resu"+"lt",status);
	}

	void SendInviteForMobage(string show)
	{
		if (GameModel.Current.MobageMode)
		{
			GameModel.Current.Mobage.SendInviteForMobage(show);
		}
	}

	void OpenTokushoForMobage(string value)
	{
		if (GameModel.Current.MobageMode)
		{
			GameModel.Current.Mobage.ShowTokushoDialog();
		}
	}

    void UpdateUserPoint(string userPointJson)
    {
        // The payload is URL-escaped JSON and replaces the user's point record, which the shop
        // reads for CP checks.
        GameModel.Current.User.UserPoint = FennoRo.RPC.UserPoint.Parse(WWW.UnEscapeURL(userPointJson));
    }

    void UpdateResourceStatus(string json)
    {
        GameModel.Current.City.UpdateResource(ResourceStatus.Parse(WWW.UnEscapeURL(json)));
    }

    void Synchronize(string flag)
    {
        GameModel.Current.StartTask(GameModel.Current.Synchronize());
    }

	void AndroidDialogCallBack(string yesno)
	{
        this.OnReceived("Androi"+"dDialogCallBa"+"ck",yesno);
	}

    void HandleRpcoderError(string errorJson)
    {
        // The WebView is closed before the error is routed; each callback from HandleError then
        // becomes an RpcoderException for the common handler.
        GameModel.Current.WebViewController.Close();
        var json = WWW.UnEscapeURL(errorJson);
        var error = JsonMapper.ToObject(json);
        FennoRo.RPC.API.HandleError(error, (errorType, message, targetScene) =>
        {
            var exception = new RpcoderException(errorType, message, targetScene);
            GameModel.Current.HandleRpcoderException(new[] { exception });
        });
    }

    void ShowTileDetail(string json)
    {
        var position = Position.Parse(WWW.UnEscapeURL(json));
        // The tile point and detail flag are set before the scene change, so the map scene finds
        // them.
        GameModel.Current.Map.CurrentTilePoint = new Point(position.X, position.Y);
        GameModel.Current.Map.isTileDetail = true;
        GameModel.Current.SceneChanger.Change("Map");
    }

    private Quest ParseQuestData (string json)
    {
        json = WWW.UnEscapeURL(json);
        // A literal "null" payload clears the quest instead of being parsed.
        if (json == "null")
        {
            return null;
        }

        var jsonData = JsonMapper.ToObject(json);
        JsonData isTutorialJsonData;
        // tutorial_flg updates the tutorial state only when present: "1" means true, and any other
        // string means false.
        if (jsonData.TryGetValue("tutorial_flg", out isTutorialJsonData))
        {
            GameModel.Current.User.IsTutorial = (string) isTutorialJsonData == "1";
        }
        var quest = Quest.Parse(json);
        return quest;
    }
    void QuestAccept (string json)
    {
        GameModel.Current.User.Quest = ParseQuestData(json);
    }

    void KeyQuestAccept (string json)
    {
        GameModel.Current.User.KeyQuest = ParseQuestData(json);
    }

    void UpdateQuestComplete (string isComplete)
    {
        // Only "1" marks completion; other values leave the flag as it is and never reset it.
        if (isComplete == "1")
        {
            GameModel.Current.User.SetQuestIsComplete(true);
        }
    }

    void UpdateKeyQuestComplete (string isComplete)
    {
        // Same rule as the regular quest: only "1" sets the key quest complete.
        if (isComplete == "1")
        {
            GameModel.Current.User.SetKeyQuestIsComplete(true);
        }
    }

    void SetQuestState(string state)
    {
        GameModel.Current.User.QuestState = state;
    }

    void ChangeScene (string targetScneneName)
    {
        GameModel.Current.SceneChanger.Change(targetScneneName);
    }

    void OpenMap(string villageId)
    {
        // Expects a decimal id; int.Parse throws on other text. An unknown village leaves the
        // current village and the map unchanged.
        var id = int.Parse(villageId);
        var village = GameModel.Current.City.Villages.GetById(id);
        if (village == null) return;

        GameModel.Current.City.CurrentVillageId = id;
        GameModel.Current.Map.CurrentTilePoint = new Point(village.VillageX, village.VillageY);
        GameModel.Current.SceneChanger.Change("Map");
    }

    void StartQuestNaviShow(string assetName)
    {
        OnReceived("Start" + "Que" + "stNa" + "" + "viShow", assetName);
    }

    void CheckProductIds(string exhibitionIds)
    {
        OnReceived("Check" + "Prod" + "uctI" + "ds", exhibitionIds);
    }

    void ConfirmReceipt(string receipt)
    {
        CustomDebug.Log("ConfirmReceipt**********************");
        // An empty receipt only ends the indicator. Otherwise the indicator begins and the receipt
        // is sent in the charge request.
        if (string.IsNullOrEmpty(receipt))
        {
            CustomDebug.Log("Receipt is null!*************************");
            GameModel.Current.IndicatorController.EndIndicator();
            return;
        }
        GameModel.Current.IndicatorController.BeginIndicator();
        GameModel.Current.CpCharger.ChargeCp(string.Empty, receipt);
    }

    void AndroidPurchaseSignData(string purchaseData)
    {
        OnReceived("Androi"+"dPur"+"chas"+"eSignData", purchaseData);
    }

    private void OnReceived (string _hookMethodName, string _value)
    {
        // Debug builds log each hook, substituting placeholders for an empty name or value and
        // printing the login token's value as hidden.
        if (Debug.isDebugBuild)
        {
            var hookMethodName = "_hookMethodName is null or empty";
            var value = "_value is null or empty";

            if (!string.IsNullOrEmpty(_hookMethodName))
            {
                hookMethodName = _hookMethodName;
            }

            if (!string.IsNullOrEmpty(_value))
            {
                value = _hookMethodName == "SetLoginToken" ? "(hidden)" : _value;
            }
            
            CustomDebug.Log("WebH"+"ook"+"Cont"+"roller"+"#O"+"nRe"+"ceiv"+"ed:" + hookMethodName + ":" + value);
        }

        // Copying the delegate first keeps the null check and the call on the same instance.
        var handler = MessageReceived;
        if (handler != null)
        {
            handler(_hookMethodName, _value);
        }
    }

    //アイテムを既に持っている時に使用。
    void AndroidItemAlreadyOwned(string a)
    {
        OnReceived("Andro"+"idIt"+"emAlr"+"eadyO"+"wned", a);
    }

    //復元できるアイテムが無いときに使用。
    void IsNoRestoreItem(string isNone)
    {
        // Only "true" is relayed; other values are dropped.
        if (isNone == "true")
        {
            OnReceived("IsN"+"oR"+"est"+"oreI"+"tem",isNone);
        }
    }

    void ChangeSceneBySchema(string sceneName)
    {
        // Scene changes requested by schema are ignored until the user is logged in.
        if (!GameModel.Current.LoginInfo.IsLogin)
        {
            return;
        }

        GameModel.Current.SceneChanger.Change(sceneName);
    }
}
