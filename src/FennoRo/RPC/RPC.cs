/*
 * Sends game actions to a server as HTTP POST requests with JSON arguments, each exposed as a
 * Unity coroutine that reports its outcome through callbacks. Every action comes as a pair of
 * overloads: a short one that passes null for the error handler, cancel check and progress
 * callback, and a full one that does the work. The full overload builds a JsonData object of named
 * arguments and forwards each value yielded by PostTextFromWww, which hands back either the
 * response text or an error text through two setter lambdas. Once the transfer ends, an error text
 * becomes a TIMEOUT error, and response text goes to ParseResponse with a type-specific Parse
 * delegate and the success callback. The shared state is BaseUrl, ErrorHandler and
 * DefaultErrorMessage, which every action reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson.Solleren;

#pragma warning disable 109

namespace FennoRo.RPC
{
	public partial class API : APIInterface, IResponseRaiser
	{
	/// <summary>
	/// Posts a village id, a unit id and an optional sequence of nullable card ids to the unit
	/// endpoint, then reports either a parsed SetUnitCardCharacterResponse through success or a
	/// failure through error. The caller must run the returned enumerator as a coroutine, because
	/// no request goes out until it is stepped.
	/// </summary>
	public IEnumerator SetUnitCardCharacter (int villageId, int unitId, IEnumerable<int?> cardId, Action<SetUnitCardCharacterResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		// The relative path is joined to BaseUrl at request time, so a change to BaseUrl between
		// calls sends later requests to the new host.
		string path = "/unit/set.php";
		var args = new LitJson.Solleren.JsonData ();
		args ["village_id"] = villageId;
		args ["unit_id"] = unitId;
		// A null cardId leaves the card_id key out of the request entirely, whereas an empty
		// sequence still sends the key; the sequence is converted by the ToJsonData extension.
		if (cardId != null)
			args ["card_id"] = cardId.ToJsonData ();

		// These locals are filled only by the two setter lambdas passed below, so after the loop
		// at most what PostTextFromWww chose to report is set; both start null so the later check
		// can tell the cases apart.
		string text = null;
		string errorText = null;
		// Re-yielding every value lets the outer coroutine wait on the same objects the transfer
		// yields, and the cancel check and progress callback are passed straight through without
		// being called here.
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		// The fallback to ErrorHandler happens after the transfer, so the handler in use is
		// whatever ErrorHandler holds when the response arrives, not when the call began.
		if (error == null)
			error = ErrorHandler;

		// Any error text is reported with the TIMEOUT code whatever its cause. In debug builds the
		// message gains a newline, the full URL, the arguments as JSON and the raw error text; in
		// release builds only DefaultErrorMessage is shown, so URLs and arguments stay out of
		// player-facing text.
		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("SetUnitCardCharacter", text, jsonData => SetUnitCardCharacterResponse.Parse (jsonData), x => success (x), error);
			}

	/// <summary>
	/// Forwards with null error, cancel and progress; the null error is replaced by ErrorHandler
	/// inside the full overload once the request completes.
	/// </summary>
	public IEnumerator TerritoryToVillage (int villageId, Action<TerritoryToVillageResponse> success)
			{
			return TerritoryToVillage (villageId, success, null, null, null);
			}
	public IEnumerator TerritoryToVillage (int villageId, Action<TerritoryToVillageResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		// Each village action below sends only village_id and differs from the others in its path
		// and the response type it parses.
		string path = "/village/territory_to_village.php";
		var args = new LitJson.Solleren.JsonData ();
		args ["village_id"] = villageId;

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("TerritoryToVillage", text, jsonData => TerritoryToVillageResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator LevelUpTerritory (int villageId, Action<LevelUpTerritoryResponse> success)
			{
			return LevelUpTerritory (villageId, success, null, null, null);
			}
	/// <summary>
	/// Posts the village id to the territory level-up endpoint and reports a
	/// LevelUpTerritoryResponse or an error in the same way as the other actions.
	/// </summary>
	public IEnumerator LevelUpTerritory (int villageId, Action<LevelUpTerritoryResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/village/levelup_territory.php";
		var args = new LitJson.Solleren.JsonData ();
		args ["village_id"] = villageId;

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("LevelUpTerritory", text, jsonData => LevelUpTerritoryResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator RemoveTerritory (int villageId, Action<RemoveTerritoryResponse> success)
			{
			return RemoveTerritory (villageId, success, null, null, null);
			}
	/// <summary>
	/// Posts the village id to the territory removal endpoint; the flow after the transfer matches
	/// every other action in this class.
	/// </summary>
	public IEnumerator RemoveTerritory (int villageId, Action<RemoveTerritoryResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/village/remove_territory.php";
		var args = new LitJson.Solleren.JsonData ();
		args ["village_id"] = villageId;

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("RemoveTerritory", text, jsonData => RemoveTerritoryResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator VillageToTerritory (int villageId, Action<VillageToTerritoryResponse> success)
			{
			return VillageToTerritory (villageId, success, null, null, null);
			}
	/// <summary>
	/// Sends the same village_id argument as TerritoryToVillage but to the reverse conversion path,
	/// so swapping the two paths would silently invert the action.
	/// </summary>
	public IEnumerator VillageToTerritory (int villageId, Action<VillageToTerritoryResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/village/village_to_territory.php";
		var args = new LitJson.Solleren.JsonData ();
		args ["village_id"] = villageId;

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("VillageToTerritory", text, jsonData => VillageToTerritoryResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator CancelQueueTerritory (int villageId, Action<CancelQueueTerritoryResponse> success)
			{
			return CancelQueueTerritory (villageId, success, null, null, null);
			}
	/// <summary>
	/// The method name says CancelQueueTerritory while the server path is cancel_territory.php;
	/// callers see only the method name.
	/// </summary>
	public IEnumerator CancelQueueTerritory (int villageId, Action<CancelQueueTerritoryResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/village/cancel_territory.php";
		var args = new LitJson.Solleren.JsonData ();
		args ["village_id"] = villageId;

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("CancelQueueTerritory", text, jsonData => CancelQueueTerritoryResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator GetDungeon (Action<GetDungeonResponse> success)
			{
			return GetDungeon (success, null, null, null);
			}
	/// <summary>
	/// Sends no arguments: the JsonData object is created but never given a key, and it is still
	/// posted so the request shape matches the other actions.
	/// </summary>
	public IEnumerator GetDungeon (Action<GetDungeonResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/dungeon/get_dungeon.php";
		var args = new LitJson.Solleren.JsonData ();

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("GetDungeon", text, jsonData => GetDungeonResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator SeeDungeonReport (int dungeonReportId, Action<SeeDungeonReportResponse> success)
			{
			return SeeDungeonReport (dungeonReportId, success, null, null, null);
			}
	public IEnumerator SeeDungeonReport (int dungeonReportId, Action<SeeDungeonReportResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		// Despite the method name, the request goes to the delete_dungeon_report path with the
		// report id under dungeon_report_id.
		string path = "/dungeon/delete_dungeon_report.php";
		var args = new LitJson.Solleren.JsonData ();
		args ["dungeon_report_id"] = dungeonReportId;

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("SeeDungeonReport", text, jsonData => SeeDungeonReportResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator HuntDungeon (int dungeonId, int unitId, int huntTimeId, Action<HuntDungeonResponse> success)
			{
			return HuntDungeon (dungeonId, unitId, huntTimeId, success, null, null, null);
			}
	/// <summary>
	/// All three ids are required ints and are always sent; for example dungeonId 2, unitId 15 and
	/// huntTimeId 1 produce the keys dungeon_id, unit_id and hunt_time_id with those values.
	/// </summary>
	public IEnumerator HuntDungeon (int dungeonId, int unitId, int huntTimeId, Action<HuntDungeonResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/dungeon/hunt.php";
		var args = new LitJson.Solleren.JsonData ();
		args ["dungeon_id"] = dungeonId;
		args ["unit_id"] = unitId;
		args ["hunt_time_id"] = huntTimeId;

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("HuntDungeon", text, jsonData => HuntDungeonResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator ReduceTimeDungeonHunt (Action<ReduceTimeDungeonHuntResponse> success)
			{
			return ReduceTimeDungeonHunt (success, null, null, null);
			}
	/// <summary>
	/// Takes no arguments beyond the callbacks, so the server must work out which hunt to shorten
	/// from the request alone.
	/// </summary>
	public IEnumerator ReduceTimeDungeonHunt (Action<ReduceTimeDungeonHuntResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/dungeon/reduce_time.php";
		var args = new LitJson.Solleren.JsonData ();

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("ReduceTimeDungeonHunt", text, jsonData => ReduceTimeDungeonHuntResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator GetDuel (Action<GetDuelResponse> success)
			{
			return GetDuel (success, null, null, null);
			}
	/// <summary>
	/// Fetches duel information with an empty argument object, following the same error and parse
	/// path as GetDungeon.
	/// </summary>
	public IEnumerator GetDuel (Action<GetDuelResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/pvp/duel_info.php";
		var args = new LitJson.Solleren.JsonData ();

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("GetDuel", text, jsonData => GetDuelResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator RegisterDuel (IEnumerable<int?> cardId, Action<RegisterDuelResponse> success)
			{
			return RegisterDuel (cardId, success, null, null, null);
			}
	/// <summary>
	/// As in SetUnitCardCharacter, a null card list omits card_id, so a registration with no cards
	/// and one with an empty list reach the server differently.
	/// </summary>
	public IEnumerator RegisterDuel (IEnumerable<int?> cardId, Action<RegisterDuelResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/pvp/register_duel.php";
		var args = new LitJson.Solleren.JsonData ();
		if (cardId != null)
			args ["card_id"] = cardId.ToJsonData ();

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("RegisterDuel", text, jsonData => RegisterDuelResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator DissolveDuel (Action<DissolveDuelResponse> success)
			{
			return DissolveDuel (success, null, null, null);
			}
	/// <summary>
	/// Posts an empty argument object to the duel dissolve endpoint and reports a
	/// DissolveDuelResponse.
	/// </summary>
	public IEnumerator DissolveDuel (Action<DissolveDuelResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/pvp/dissolve_duel.php";
		var args = new LitJson.Solleren.JsonData ();

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("DissolveDuel", text, jsonData => DissolveDuelResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator AcquireReward (IEnumerable<int> duelId, Action<AcquireRewardResponse> success)
			{
			return AcquireReward (duelId, success, null, null, null);
			}
	public IEnumerator AcquireReward (IEnumerable<int> duelId, Action<AcquireRewardResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/pvp/acquire_reward_duel.php";
		var args = new LitJson.Solleren.JsonData ();
		// Unlike cardId in the other actions, duelId is converted with no null check before it is
		// stored.
		args ["duel_id"] = duelId.ToJsonData ();

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("AcquireReward", text, jsonData => AcquireRewardResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator SaveReceipt (string appleReceipt, Action<SaveReceiptResponse> success)
			{
			return SaveReceipt (appleReceipt, success, null, null, null);
			}
	/// <summary>
	/// The receipt string is sent unchanged under apple_receipt, and in debug builds a failed
	/// transfer copies it into the error message along with the other arguments.
	/// </summary>
	public IEnumerator SaveReceipt (string appleReceipt, Action<SaveReceiptResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/charge/save_receipt.php";
		var args = new LitJson.Solleren.JsonData ();
		args ["apple_receipt"] = appleReceipt;

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("SaveReceipt", text, jsonData => SaveReceiptResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator ChargeCP (string appleReceipt, Action<ChargeCPResponse> success)
			{
			return ChargeCP (appleReceipt, success, null, null, null);
			}
	/// <summary>
	/// Uses the same apple_receipt argument as SaveReceipt but posts to the charge endpoint and
	/// parses a ChargeCPResponse, so the two actions are told apart only by path.
	/// </summary>
	public IEnumerator ChargeCP (string appleReceipt, Action<ChargeCPResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/charge/charge_cp.php";
		var args = new LitJson.Solleren.JsonData ();
		args ["apple_receipt"] = appleReceipt;

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("ChargeCP", text, jsonData => ChargeCPResponse.Parse (jsonData), x => success (x), error);
			}

	public IEnumerator TransferOfferReward (string firstOwnerId, int worldId, Action<TransferOfferRewardResponse> success)
			{
			return TransferOfferReward (firstOwnerId, worldId, success, null, null, null);
			}
	/// <summary>
	/// Sends a string owner id and an int world id; the owner id is stored as a JSON string and the
	/// world id as a JSON number.
	/// </summary>
	public IEnumerator TransferOfferReward (string firstOwnerId, int worldId, Action<TransferOfferRewardResponse> success, RpcoderErrorHandler error, Action throwIfCancelRequested, Action<float> reportProgress)
			{
		string path = "/charge/transfer_offer_reward.php";
		var args = new LitJson.Solleren.JsonData ();
		args ["first_owner_id"] = firstOwnerId;
		args ["world_id"] = worldId;

		string text = null;
		string errorText = null;
		foreach (var _ in PostTextFromWww(BaseUrl + path, args, throwIfCancelRequested, reportProgress, x => text = x, x => errorText = x)) yield return _;

		if (error == null)
			error = ErrorHandler;

		if (errorText != null)
			error (TIMEOUT, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
		else
			this.ParseResponse ("TransferOfferReward", text, jsonData => TransferOfferRewardResponse.Parse (jsonData), x => success (x), error);
			}

	/// <summary>
	/// Forwards both ids and success with null error, cancel and progress to the full
	/// PurchaseUpDeckCost overload, which then falls back to ErrorHandler the same way the other
	/// actions do.
	/// </summary>
	public IEnumerator PurchaseUpDeckCost (int upDeckCostIndex, int chargeItemId, Action<PurchaseUpDeckCostResponse> success)
			{
			return PurchaseUpDeckCost (upDeckCostIndex, chargeItemId, success, null, null, null);
			}
	}
}
