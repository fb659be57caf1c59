/*
 * Defines the response types for RPC calls, plus an error descriptor for application-level
 * failures. Every response type has two Parse overloads: the string overload converts the text to
 * a LitJson.Solleren JsonData tree and forwards it to the JsonData overload. That overload asks
 * JsonExtensions.Create to build the type named by its typed null, so a caller already holding a
 * parsed tree can skip reparsing. Each ToString hand-builds a JSON object whose keys are
 * snake_case forms of the property names, and null is handled differently per property.
 * RpcoderError has no parse methods and only carries three strings set once, alongside string
 * constants for error kinds.
 */
using System.Collections.Generic;
using LitJson.Solleren;
using System.Linq;
using UnityEngine;
using System.IO;

namespace FennoRo.RPC
{
#pragma warning disable 642, 219, 168, 3021

    /// <summary>
    /// Pairs the user's point data with the card character returned in the same response.
    /// </summary>
    public class DrawLotResponse
    {      
        public UserPoint UserPoint { get; set; }

        public CardCharacter Card { get; set; }

        public override string ToString() {
            // Neither property is null-checked here; UserPoint and Card are passed whole to
            // ToJson, so ToJson alone decides how a null one is rendered.
            var elems = new string[] { "\"user_point\":" + JsonExtensions.ToJson(this.UserPoint), "\"card\":" + JsonExtensions.ToJson(Card) };
            return "{" + string.Join(",", elems) + "}";
        }
        public static DrawLotResponse Parse(string json){
            // The text is parsed once and then delegated, so both overloads end in the same
            // JsonExtensions.Create call.
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static DrawLotResponse Parse(LitJson.Solleren.JsonData jsonData){
            // The typed null carries no value; its static type makes Create build a
            // DrawLotResponse from the tree.
            return JsonExtensions.Create(jsonData, (DrawLotResponse)null);
        }
    }
    
    public class GetPushNotificationSettingResponse
    {      
        public List<PushNotification> PushNotification { get; set; }

        public override string ToString() {
            // PushNotification is enumerated without a null check. A null list makes the LINQ
            // Select throw ArgumentNullException, while an empty list gives
            // "push_notification":[].
            var elems = new string[] { "\"push_notification\":[" + string.Join(",", (from i in this.PushNotification select JsonExtensions.ToJson(i)).ToArray<string>()) + "]" };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetPushNotificationSettingResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetPushNotificationSettingResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetPushNotificationSettingResponse)null);
        }
    }
    
    /// <summary>
    /// Declares no properties, so there is nothing for Parse to fill in and nothing for ToString to
    /// write.
    /// </summary>
    public class SetPushNotificationSettingResponse
    {      

        public override string ToString() {
            // The empty array joins to an empty string, so the result is always exactly {}.
            var elems = new string[] {  };
            return "{" + string.Join(",", elems) + "}";
        }
        public static SetPushNotificationSettingResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static SetPushNotificationSettingResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (SetPushNotificationSettingResponse)null);
        }
    }
    
    public class SynchronizeResponse
    {      
        public LoginUserInfo LoginUserInfo { get; set; }

        public override string ToString() {
            // LoginUserInfo is serialized as one nested value through ToJson, rather than being
            // expanded field by field here.
            var elems = new string[] { "\"login_user_info\":" + JsonExtensions.ToJson(this.LoginUserInfo) };
            return "{" + string.Join(",", elems) + "}";
        }
        public static SynchronizeResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static SynchronizeResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (SynchronizeResponse)null);
        }
    }
    
    public class GetResourceInfoResponse
    {      
        public List<ResourceInfo> ResourceInfo { get; set; }

        public override string ToString() {
            // Unlike the other list responses, this one checks for null first. A null ResourceInfo
            // is written as "resource_info":null instead of throwing, and an empty list still
            // gives [].
            var elems = new string[] { "\"resource_info\":" + (ResourceInfo != null ? "[" + string.Join(",", (from i in this.ResourceInfo select JsonExtensions.ToJson(i)).ToArray<string>()) + "]" : "null") };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetResourceInfoResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetResourceInfoResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetResourceInfoResponse)null);
        }
    }
    
    public class GetCardCharacterMasterResponse
    {      
        public List<CardCharacterMaster> CardCharacterMst { get; set; }

        public override string ToString() {
            // With two masters, for example, the query yields two ToJson strings, which are joined
            // as [a,b]. A null CardCharacterMst throws inside the query, as with every list here
            // that has no null guard.
            var elems = new string[] { "\"card_character_mst\":[" + string.Join(",", (from i in this.CardCharacterMst select JsonExtensions.ToJson(i)).ToArray<string>()) + "]" };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetCardCharacterMasterResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetCardCharacterMasterResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetCardCharacterMasterResponse)null);
        }
    }
    
    /// <summary>
    /// Same shape as the other master responses: one list property under a key ending in _mst,
    /// serialized as an array with no null guard.
    /// </summary>
    public class GetCardAbilityMasterResponse
    {      
        public List<CardAbilityMaster> CardAbilityMst { get; set; }

        public override string ToString() {
            var elems = new string[] { "\"card_ability_mst\":[" + string.Join(",", (from i in this.CardAbilityMst select JsonExtensions.ToJson(i)).ToArray<string>()) + "]" };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetCardAbilityMasterResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetCardAbilityMasterResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetCardAbilityMasterResponse)null);
        }
    }
    
    public class GetFacilityMasterResponse
    {      
        public List<FacilityMaster> FacilityMst { get; set; }

        public override string ToString() {
            var elems = new string[] { "\"facility_mst\":[" + string.Join(",", (from i in this.FacilityMst select JsonExtensions.ToJson(i)).ToArray<string>()) + "]" };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetFacilityMasterResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetFacilityMasterResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetFacilityMasterResponse)null);
        }
    }
    
    public class GetSkillMasterResponse
    {      
        public List<SkillMaster> SkillMst { get; set; }

        public override string ToString() {
            var elems = new string[] { "\"skill_mst\":[" + string.Join(",", (from i in this.SkillMst select JsonExtensions.ToJson(i)).ToArray<string>()) + "]" };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetSkillMasterResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetSkillMasterResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetSkillMasterResponse)null);
        }
    }
    
    public class GetMapTileMasterResponse
    {      
        public List<MapTileMaster> MapTileMst { get; set; }

        public override string ToString() {
            var elems = new string[] { "\"map_tile_mst\":[" + string.Join(",", (from i in this.MapTileMst select JsonExtensions.ToJson(i)).ToArray<string>()) + "]" };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetMapTileMasterResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetMapTileMasterResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetMapTileMasterResponse)null);
        }
    }
    
    public class GetChargeItemMasterResponse
    {      
        public List<ChargeItemMaster> ChargeItemMst { get; set; }

        public override string ToString() {
            var elems = new string[] { "\"charge_item_mst\":[" + string.Join(",", (from i in this.ChargeItemMst select JsonExtensions.ToJson(i)).ToArray<string>()) + "]" };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetChargeItemMasterResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetChargeItemMasterResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetChargeItemMasterResponse)null);
        }
    }
    
    public class GetSmallMastersResponse
    {      
        public SmallMasters SmallMasters { get; set; }

        public override string ToString() {
            // SmallMasters is one nested object, not a list, so it goes through ToJson directly,
            // without brackets.
            var elems = new string[] { "\"small_masters\":" + JsonExtensions.ToJson(this.SmallMasters) };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetSmallMastersResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetSmallMastersResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetSmallMastersResponse)null);
        }
    }
    
    public class GetCpProductMasterResponse
    {      
        /// <summary>
        /// Being bool?, the flag can be absent as well as true or false; when it is null, ToString
        /// writes the literal null.
        /// </summary>
        public bool? SollerenSmartictUnregistered { get; set; }

        public List<CpProductMaster> CpProductMst { get; set; }

        public string CampaignMessage { get; set; }

        public string MaintenanceMessage { get; set; }

        public override string ToString() {
            // Three of the four members are null-checked and written as the literal null when
            // unset. CpProductMst, however, is enumerated directly, so a null list throws while
            // the other members fall back to null.
            var elems = new string[] { "\"solleren_smartict_unregistered\":" + (this.SollerenSmartictUnregistered != null ? JsonExtensions.ToJson(SollerenSmartictUnregistered) : "null"), "\"cp_product_mst\":[" + string.Join(",", (from i in this.CpProductMst select JsonExtensions.ToJson(i)).ToArray<string>()) + "]", "\"campaign_message\":" + (this.CampaignMessage != null ? JsonExtensions.ToJson(CampaignMessage) : "null"), "\"maintenance_message\":" + (this.MaintenanceMessage != null ? JsonExtensions.ToJson(MaintenanceMessage) : "null") };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetCpProductMasterResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetCpProductMasterResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetCpProductMasterResponse)null);
        }
    }
    
    /// <summary>
    /// Follows the same pattern, so ToString needs LotCardMst to be non-null.
    /// </summary>
    public class GetLotCardMasterResponse
    {      
        public List<LotCardMaster> LotCardMst { get; set; }

        public override string ToString() {
            var elems = new string[] { "\"lot_card_mst\":[" + string.Join(",", (from i in this.LotCardMst select JsonExtensions.ToJson(i)).ToArray<string>()) + "]" };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetLotCardMasterResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetLotCardMasterResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetLotCardMasterResponse)null);
        }
    }
    
    public class GetUnitUnlockMasterResponse
    {      
        /// <summary>
        /// The property shares its name with its element type, and its key is unit_unlock_master,
        /// without the _mst suffix that the other master responses use.
        /// </summary>
        public List<UnitUnlockMaster> UnitUnlockMaster { get; set; }

        public override string ToString() {
            var elems = new string[] { "\"unit_unlock_master\":[" + string.Join(",", (from i in this.UnitUnlockMaster select JsonExtensions.ToJson(i)).ToArray<string>()) + "]" };
            return "{" + string.Join(",", elems) + "}";
        }
        public static GetUnitUnlockMasterResponse Parse(string json){
            return Parse(LitJson.Solleren.JsonMapper.ToObject(json));
        }

        public static GetUnitUnlockMasterResponse Parse(LitJson.Solleren.JsonData jsonData){
            return JsonExtensions.Create(jsonData, (GetUnitUnlockMasterResponse)null);
        }
    }
    
    /// <summary>
    /// アプリケーション固有のエラー
    /// </summary>
    public class RpcoderError
    {
        /// <summary>
        /// 再起動
        /// </summary>
        public const string RESTART = "RESTART";
        
        /// <summary>
        /// 留め置き
        /// </summary>
        public const string RETENTION = "RETENTION";
        
        /// <summary>
        /// 遷移
        /// </summary>
        public const string TRANSITION = "TRANSITION";
        
        /// <summary>
        /// 再読込
        /// </summary>
        public const string RELOAD = "RELOAD";
        
        /// <summary>
        /// タイトル画面へ遷移
        /// </summary>
        public const string UPDATE = "UPDATE";
        
        /// <summary>
        /// タイムアウト
        /// </summary>
        public const string TIMEOUT = "TIMEOUT";
        
        /// <summary>
        /// セッションタイムアウト
        /// </summary>
        public const string SESSION_TIMEOUT = "SESSION_TIMEOUT";

        
        /// <summary>
        /// This is the only constructor, and it takes all three values; because the setters are
        /// private, an error's type, message and target scene are fixed once it is created. Nothing
        /// checks that errorType is one of the constants above.
        /// </summary>
        public RpcoderError(string errorType, string message, string targetScene)
        {
            ErrorType = errorType;
            Message = message;
            TargetScene = targetScene;
        }

        /// <summary>
        /// エラー種別
        /// </summary>
        public string ErrorType { get; private set; }

        /// <summary>
        /// ユーザー向けメッセージ
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// エラー発生時に遷移する画面
        /// </summary>
        public string TargetScene { get; private set; }
    }

#pragma warning restore 642, 219, 168, 3021
}
