/*
 * Bundles session, user, village, card, unit, queue, charge and notification values into one
 * mutable object and converts it to and from JSON text. The constructor with parameters copies
 * each argument into the property of the same name. ToString writes the properties as one JSON
 * object with snake_case keys in declaration order. Parse and ParseList go the other way through
 * JsonMapper.ToObject and Create. Instances share no state, and no call order is required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// ログインユーザ情報
/// </summary>
public class LoginUserInfo
{
	/// <summary>
	/// Leaves every property at its default: reference properties are null and numbers are zero.
	/// Village, Card, Unit and ReduceTimeRequiredTrainElement must therefore be set before ToString
	/// is called.
	/// </summary>
	public LoginUserInfo()
	{
	}

	/// <summary>
	/// Parameter order matches property order and ToString's key order. Lists are stored by
	/// reference, so later changes to a list passed in show through this object.
	/// </summary>
	public LoginUserInfo(
		string sessionId, 
		string serverTime, 
		UserPoint userPoint, 
		ResourceStatus resourceStatus, 
		SimpleUser simpleUser, 
		Alliance alliance, 
		List<Village> village, 
		List<CardCharacter> card, 
		List<Unit> unit, 
		int maxCardNum, 
		string castleFallEndDate, 
		bool isTutorial, 
		Quest quest, 
		Quest keyQuest, 
		List<QueueBattle> queueBattle, 
		List<QueueFacility> queueFacility, 
		List<QueueTerritory> queueTerritory, 
		List<QueueTroop> queueTroop, 
		int allianceLevel, 
		int unionProbabilityCharge, 
		int unionSkillCost, 
		int deleteSkillCost, 
		List<double> reduceTimeRequiredTrainElement, 
		TroopEffectRatio troopEffectRatio, 
		LoginBonus loginBonus, 
		double requiredHpRatioForDeck, 
		string tileVersion, 
		bool isSoldCp, 
		List<ChargeStatus> chargeStatus, 
		List<ChargeStatus> addcostStatus, 
		NewInfoNotification notification, 
		int? messageIdS, 
		int messageReloadTime, 
		int dispatchCancellationLimitTime, 
		int? travelTimeRatioOfTroops, 
		string beginnerProtectedDate, 
		int? limitedtimeDuelStatus)
	{
		SessionId = sessionId;
		ServerTime = serverTime;
		UserPoint = userPoint;
		ResourceStatus = resourceStatus;
		SimpleUser = simpleUser;
		Alliance = alliance;
		Village = village;
		Card = card;
		Unit = unit;
		MaxCardNum = maxCardNum;
		CastleFallEndDate = castleFallEndDate;
		IsTutorial = isTutorial;
		Quest = quest;
		KeyQuest = keyQuest;
		QueueBattle = queueBattle;
		QueueFacility = queueFacility;
		QueueTerritory = queueTerritory;
		QueueTroop = queueTroop;
		AllianceLevel = allianceLevel;
		UnionProbabilityCharge = unionProbabilityCharge;
		UnionSkillCost = unionSkillCost;
		DeleteSkillCost = deleteSkillCost;
		ReduceTimeRequiredTrainElement = reduceTimeRequiredTrainElement;
		TroopEffectRatio = troopEffectRatio;
		LoginBonus = loginBonus;
		RequiredHpRatioForDeck = requiredHpRatioForDeck;
		TileVersion = tileVersion;
		IsSoldCp = isSoldCp;
		ChargeStatus = chargeStatus;
		AddcostStatus = addcostStatus;
		Notification = notification;
		MessageIdS = messageIdS;
		MessageReloadTime = messageReloadTime;
		DispatchCancellationLimitTime = dispatchCancellationLimitTime;
		TravelTimeRatioOfTroops = travelTimeRatioOfTroops;
		BeginnerProtectedDate = beginnerProtectedDate;
		LimitedtimeDuelStatus = limitedtimeDuelStatus;
	}

	/// <summary>
	/// Written through ToJson with no null check, as are ServerTime and TileVersion, so a null here
	/// reaches ToJson directly and the output depends on that method.
	/// </summary>
	public string SessionId { get; set; }

	public string ServerTime { get; set; }

	/// <summary>
	/// UserPoint, ResourceStatus, SimpleUser, Alliance, TroopEffectRatio and Notification are
	/// handed to ToJson unguarded. Quest, KeyQuest and LoginBonus are written as the literal null
	/// when unset.
	/// </summary>
	public UserPoint UserPoint { get; set; }

	public ResourceStatus ResourceStatus { get; set; }

	public SimpleUser SimpleUser { get; set; }

	public Alliance Alliance { get; set; }

	/// <summary>
	/// Village, Card, Unit and ReduceTimeRequiredTrainElement have no null guard in ToString. A
	/// null list makes LINQ's Select throw ArgumentNullException, and an empty list produces
	/// "village":[].
	/// </summary>
	public List<Village> Village { get; set; }

	public List<CardCharacter> Card { get; set; }

	public List<Unit> Unit { get; set; }

	public int MaxCardNum { get; set; }

	/// <summary>
	/// Unlike SessionId, a null here is written as the JSON literal null, and so is a null
	/// BeginnerProtectedDate.
	/// </summary>
	public string CastleFallEndDate { get; set; }

	public bool IsTutorial { get; set; }

	public Quest Quest { get; set; }

	public Quest KeyQuest { get; set; }

	/// <summary>
	/// The four queue lists and both charge-status lists are written as null when null and as a
	/// bracketed array otherwise. For two entries a and b the text is
	/// "queue_battle":[ToJson(a),ToJson(b)], keeping list order.
	/// </summary>
	public List<QueueBattle> QueueBattle { get; set; }

	public List<QueueFacility> QueueFacility { get; set; }

	public List<QueueTerritory> QueueTerritory { get; set; }

	public List<QueueTroop> QueueTroop { get; set; }

	public int AllianceLevel { get; set; }

	public int UnionProbabilityCharge { get; set; }

	public int UnionSkillCost { get; set; }

	public int DeleteSkillCost { get; set; }

	public List<double> ReduceTimeRequiredTrainElement { get; set; }

	public TroopEffectRatio TroopEffectRatio { get; set; }

	public LoginBonus LoginBonus { get; set; }

	public double RequiredHpRatioForDeck { get; set; }

	public string TileVersion { get; set; }

	public bool IsSoldCp { get; set; }

	public List<ChargeStatus> ChargeStatus { get; set; }

	public List<ChargeStatus> AddcostStatus { get; set; }

	public NewInfoNotification Notification { get; set; }

	/// <summary>
	/// This is one of three int? members, with TravelTimeRatioOfTroops and LimitedtimeDuelStatus.
	/// When it has no value ToString writes "message_id_s":null. When it holds 7, ToJson receives
	/// the int? wrapping 7.
	/// </summary>
	public int? MessageIdS { get; set; }

	public int MessageReloadTime { get; set; }

	public int DispatchCancellationLimitTime { get; set; }

	public int? TravelTimeRatioOfTroops { get; set; }

	public string BeginnerProtectedDate { get; set; }

	public int? LimitedtimeDuelStatus { get; set; }

	public override string ToString() {
		// Each entry is one "key":value fragment. The trailing comma after the last entry is legal
		// in a C# array initializer and never reaches the output, because String.Join puts
		// separators only between elements.
		string[] array = new string[] {
			"\"session_id\":" + JsonExtensions.ToJson(SessionId),
			"\"server_time\":" + JsonExtensions.ToJson(ServerTime),
			"\"user_point\":" + JsonExtensions.ToJson(UserPoint),
			"\"resource_status\":" + JsonExtensions.ToJson(ResourceStatus),
			"\"simple_user\":" + JsonExtensions.ToJson(SimpleUser),
			"\"alliance\":" + JsonExtensions.ToJson(Alliance),
			"\"village\":[" + String.Join(",", Village.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]",
			"\"card\":[" + String.Join(",", Card.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]",
			"\"unit\":[" + String.Join(",", Unit.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]",
			"\"max_card_num\":" + JsonExtensions.ToJson(MaxCardNum),
			"\"castle_fall_end_date\":" + (CastleFallEndDate != null ? JsonExtensions.ToJson(CastleFallEndDate) : "null"),
			"\"is_tutorial\":" + JsonExtensions.ToJson(IsTutorial),
			"\"quest\":" + (Quest != null ? JsonExtensions.ToJson(Quest) : "null"),
			"\"key_quest\":" + (KeyQuest != null ? JsonExtensions.ToJson(KeyQuest) : "null"),
			"\"queue_battle\":" + (QueueBattle != null ? "[" + String.Join(",", QueueBattle.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]" : "null"),
			"\"queue_facility\":" + (QueueFacility != null ? "[" + String.Join(",", QueueFacility.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]" : "null"),
			"\"queue_territory\":" + (QueueTerritory != null ? "[" + String.Join(",", QueueTerritory.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]" : "null"),
			"\"queue_troop\":" + (QueueTroop != null ? "[" + String.Join(",", QueueTroop.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]" : "null"),
			"\"alliance_level\":" + JsonExtensions.ToJson(AllianceLevel),
			"\"union_probability_charge\":" + JsonExtensions.ToJson(UnionProbabilityCharge),
			"\"union_skill_cost\":" + JsonExtensions.ToJson(UnionSkillCost),
			"\"delete_skill_cost\":" + JsonExtensions.ToJson(DeleteSkillCost),
			"\"reduce_time_required_train_element\":[" + String.Join(",", ReduceTimeRequiredTrainElement.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]",
			"\"troop_effect_ratio\":" + JsonExtensions.ToJson(TroopEffectRatio),
			"\"login_bonus\":" + (LoginBonus != null ? JsonExtensions.ToJson(LoginBonus) : "null"),
			"\"required_hp_ratio_for_deck\":" + JsonExtensions.ToJson(RequiredHpRatioForDeck),
			"\"tile_version\":" + JsonExtensions.ToJson(TileVersion),
			"\"is_sold_cp\":" + JsonExtensions.ToJson(IsSoldCp),
			"\"charge_status\":" + (ChargeStatus != null ? "[" + String.Join(",", ChargeStatus.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]" : "null"),
			"\"addcost_status\":" + (AddcostStatus != null ? "[" + String.Join(",", AddcostStatus.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]" : "null"),
			"\"notification\":" + JsonExtensions.ToJson(Notification),
			"\"message_id_s\":" + (MessageIdS != null ? JsonExtensions.ToJson(MessageIdS) : "null"),
			"\"message_reload_time\":" + JsonExtensions.ToJson(MessageReloadTime),
			"\"dispatch_cancellation_limit_time\":" + JsonExtensions.ToJson(DispatchCancellationLimitTime),
			"\"travel_time_ratio_of_troops\":" + (TravelTimeRatioOfTroops != null ? JsonExtensions.ToJson(TravelTimeRatioOfTroops) : "null"),
			"\"beginner_protected_date\":" + (BeginnerProtectedDate != null ? JsonExtensions.ToJson(BeginnerProtectedDate) : "null"),
			"\"limitedtime_duel_status\":" + (LimitedtimeDuelStatus != null ? JsonExtensions.ToJson(LimitedtimeDuelStatus) : "null"),
		};
		// Wraps the joined fragments in braces, so two fragments p and q would give {p,q}. Every
		// key is always present, either with a value or with null.
		return "{" + String.Join(",", array) + "}";
	}

	/// <summary>
	/// Parses the text with JsonMapper.ToObject and hands the result to Create. The null cast fixes
	/// the argument's static type to LoginUserInfo, which binds the call to that target type, and
	/// it carries no data.
	/// </summary>
	public static LoginUserInfo Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((LoginUserInfo)null);
	}

	/// <summary>
	/// Takes the same path as Parse, with the null cast to List&lt;LoginUserInfo&gt; so Create is
	/// bound to the list type.
	/// </summary>
	public static List<LoginUserInfo> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<LoginUserInfo>)null);
	}
}
}
