/*
 * Converts LitJson.Solleren JsonData trees into the model types TroopEffectRatio, UnionCostMaster,
 * Unit, UnitTroopStatus, UnitUnlockMaster, UserPoint and Village, and turns most of them back into
 * JSON. Each Create overload is picked by the static type of its unused dummy argument, so callers
 * pass a typed null or default(T) to choose the target type. The single-object parsers return null
 * unless the node is a JSON object. The list parsers return null unless the node is an array, and
 * otherwise run the matching single-object parser on every element. Serialization goes through the
 * model's ToString, and ToJsonData re-parses that text into a JsonData tree.
 */
using System.Collections.Generic;

namespace FennoRo.RPC
{
	/// <summary>
	/// JsonExtensions
	/// </summary>
	public static partial class JsonExtensions
	{
		/// <summary>
		/// JsonParser TroopEffectRatio
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static TroopEffectRatio Create(this LitJson.Solleren.JsonData jsonData, TroopEffectRatio dummy)
		{
			// A null node or any non-object node, such as an array, number or string, gives null
			// instead of an exception, so callers must null-check the result.
			if (jsonData == null || !jsonData.IsObject) {
				 return null;
			}
			// Each property is assigned only when its key is present, so a missing key leaves the
			// value the constructor gave it.
			TroopEffectRatio obj = new TroopEffectRatio();
			LitJson.Solleren.JsonData data;
			if (jsonData.TryGetValue("hp", out data)) {
				// The server may send these ratios as either a double or an integer, and IsDouble
				// picks the cast. For example, "hp": 1.5 takes the double cast and stores 1.5.
				// "hp": 2 is not a double, so (int)data gives 2, which widens to 2.0 on
				// assignment. Any node that is not a double, including a null one, goes to the int
				// cast.
				if (data != null && data.IsDouble) {
				 obj.Hp = (double)data;
				} else {
				 obj.Hp = (int)data;
				}
			}
			LitJson.Solleren.JsonData data1;
			if (jsonData.TryGetValue("mp", out data1)) {
				if (data1 != null && data1.IsDouble) {
				 obj.Mp = (double)data1;
				} else {
				 obj.Mp = (int)data1;
				}
			}
			LitJson.Solleren.JsonData data2;
			if (jsonData.TryGetValue("attack", out data2)) {
				if (data2 != null && data2.IsDouble) {
				 obj.Attack = (double)data2;
				} else {
				 obj.Attack = (int)data2;
				}
			}
			LitJson.Solleren.JsonData data3;
			if (jsonData.TryGetValue("speed", out data3)) {
				if (data3 != null && data3.IsDouble) {
				 obj.Speed = (double)data3;
				} else {
				 obj.Speed = (int)data3;
				}
			}
			LitJson.Solleren.JsonData data4;
			if (jsonData.TryGetValue("move", out data4)) {
				if (data4 != null && data4.IsDouble) {
				 obj.Move = (double)data4;
				} else {
				 obj.Move = (int)data4;
				}
			}
			// "destroy" follows the same double-or-int rule as the five keys above.
			LitJson.Solleren.JsonData data6;
			if (jsonData.TryGetValue("destroy", out data6)) {
				if (data6 != null && data6.IsDouble) {
				 obj.Destroy = (double)data6;
				} else {
				 obj.Destroy = (int)data6;
				}
			}
			return obj;
		}

		/// <summary>
		/// JsonParser List<TroopEffectRatio>
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static List<TroopEffectRatio> Create(this LitJson.Solleren.JsonData jsonData, List<TroopEffectRatio> dummy)
		{
			// A null node or a non-array node gives null, not an empty list. An empty JSON array
			// gives an empty list.
			if (jsonData == null || !jsonData.IsArray) {
				 return null;
			}
			List<TroopEffectRatio> objList = new List<TroopEffectRatio>();
			// The indexer walks elements in order, so output index i matches array index i. An
			// element that is not an object becomes a null entry rather than being skipped. For
			// example, [{"hp":1}, 5] gives a two-item list whose second item is null.
			for (int i = 0; i < jsonData.Count; i++){
				objList.Add (Create (jsonData[i], default(TroopEffectRatio)));
			}
			return objList;
		}

		/// <summary>
		/// ToJsonString UnionCostMaster
		/// </summary>
		/// <param name="item">this</param>
		public static string ToJson(this UnionCostMaster item)
		{
			// A null item becomes the JSON literal null. Otherwise the result is whatever the
			// model's ToString returns, so this expects ToString to produce JSON text.
			return item == null ? "null" : item.ToString();
		}
		/// <summary>
		/// ToJsonData UnionCostMaster
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this UnionCostMaster item)
		{
			// Requires a non-null item, because item.ToString() is called directly. The object is
			// rendered to JSON text and then parsed back with JsonMapper.ToObject, so the returned
			// tree holds only what ToString writes.
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}
		/// <summary>
		/// ToJsonData IEnumerable<UnionCostMaster>
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<UnionCostMaster> list)
		{
			// Hands a per-element converter to a generic ToJsonData overload on IEnumerable. The
			// lambda binds to the single-item UnionCostMaster overload above, so each element is
			// converted by a string round trip.
			return list.ToJsonData(x => x.ToJsonData());
		}

		/// <summary>
		/// ToJsonParser UnionCostMaster
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static UnionCostMaster Create(this LitJson.Solleren.JsonData jsonData, UnionCostMaster dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				 return null;
			}
			UnionCostMaster obj = new UnionCostMaster();
			LitJson.Solleren.JsonData data;
			// Unlike the TroopEffectRatio ratios, count and cost always use the int cast, with no
			// IsDouble branch.
			if (jsonData.TryGetValue("count", out data)) {
				 obj.Count = (int)data;
			}
			LitJson.Solleren.JsonData data1;
			if (jsonData.TryGetValue("cost", out data1)) {
				 obj.Cost = (int)data1;
			}
			return obj;
		}

		/// <summary>
		/// ToJsonParser List<UnionCostMaster>
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static List<UnionCostMaster> Create(this LitJson.Solleren.JsonData jsonData, List<UnionCostMaster> dummy)
		{
			if (jsonData == null || !jsonData.IsArray) {
				 return null;
			}
			List<UnionCostMaster> objList = new List<UnionCostMaster>();
			for (int i = 0; i < jsonData.Count; i++){
				objList.Add (Create (jsonData[i], default(UnionCostMaster)));
			}
			return objList;
		}

		/// <summary>
		/// ToJsonString Unit
		/// </summary>
		/// <param name="item">this</param>
		public static string ToJson(this Unit item)
		{
			return item == null ? "null" : item.ToString();
		}
		/// <summary>
		/// ToJsonData Unit
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this Unit item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}
		/// <summary>
		/// ToJsonData IEnumerable<Unit>
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<Unit> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		/// <summary>
		/// ToJsonParser Unit
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static Unit Create(this LitJson.Solleren.JsonData jsonData, Unit dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				 return null;
			}
			Unit obj = new Unit();
			LitJson.Solleren.JsonData data;
			// Ids and move_type are read with a plain int cast. Only the three card slots below
			// may end up null.
			if (jsonData.TryGetValue("unit_id", out data)) {
				 obj.UnitId = (int)data;
			}
			LitJson.Solleren.JsonData data1;
			if (jsonData.TryGetValue("village_id", out data1)) {
				 obj.VillageId = (int)data1;
			}
			LitJson.Solleren.JsonData data2;
			// The cast to int? lets a JSON null in a present key become null. The else branch also
			// writes null when the key is absent. Together they make FrontCardId null in both
			// cases, whatever the constructor set.
			if (jsonData.TryGetValue("front_card_id", out data2)) { // 存在する時だけ処理だとしても、値がnullだったら追加
				 obj.FrontCardId = (int?)data2;
			} else {
				obj.FrontCardId = null;
			}
			LitJson.Solleren.JsonData data3;
			// Same null rule as front_card_id: a present JSON null and a missing key both leave
			// MiddleCardId null.
			if (jsonData.TryGetValue("middle_card_id", out data3)) { // 存在する時だけ処理だとしても、値がnullだったら追加
				 obj.MiddleCardId = (int?)data3;
			} else {
				obj.MiddleCardId = null;
			}
			LitJson.Solleren.JsonData data4;
			// Same null rule again: a present JSON null and a missing key both leave BackCardId
			// null.
			if (jsonData.TryGetValue("back_card_id", out data4)) { // 存在する時だけ処理だとしても、値がnullだったら追加
				 obj.BackCardId = (int?)data4;
			} else {
				obj.BackCardId = null;
			}
			LitJson.Solleren.JsonData data6;
			if (jsonData.TryGetValue("move_type", out data6)) {
				 obj.MoveType = (int)data6;
			}
			return obj;
		}

		/// <summary>
		/// ToJsonParser List<Unit>
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static List<Unit> Create(this LitJson.Solleren.JsonData jsonData, List<Unit> dummy)
		{
			if (jsonData == null || !jsonData.IsArray) {
				 return null;
			}
			List<Unit> objList = new List<Unit>();
			for (int i = 0; i < jsonData.Count; i++){
				objList.Add (Create (jsonData[i], default(Unit)));
			}
			return objList;
		}

		/// <summary>
		/// ToJsonString UnitTroopStatus
		/// </summary>
		/// <param name="item">this</param>
		public static string ToJson(this UnitTroopStatus item)
		{
			return item == null ? "null" : item.ToString();
		}
		/// <summary>
		/// ToJsonData UnitTroopStatus
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this UnitTroopStatus item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}
		/// <summary>
		/// ToJsonData IEnumerable<UnitTroopStatus>
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<UnitTroopStatus> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		/// <summary>
		/// ToJsonParser UnitTroopStatus
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static UnitTroopStatus Create(this LitJson.Solleren.JsonData jsonData, UnitTroopStatus dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				 return null;
			}
			// Here only unit_move allows a fractional value. The three totals are read with the
			// int cast, so they are whole numbers.
			UnitTroopStatus obj = new UnitTroopStatus();
			LitJson.Solleren.JsonData data;
			if (jsonData.TryGetValue("unit_id", out data)) {
				 obj.UnitId = (int)data;
			}
			LitJson.Solleren.JsonData data1;
			// unit_move uses the double-or-int rule. For example, 3 becomes 3.0 and 2.5 stays 2.5.
			if (jsonData.TryGetValue("unit_move", out data1)) {
				if (data1 != null && data1.IsDouble) {
				 obj.UnitMove = (double)data1;
				} else {
				 obj.UnitMove = (int)data1;
				}
			}
			LitJson.Solleren.JsonData data2;
			if (jsonData.TryGetValue("total_attack", out data2)) {
				 obj.TotalAttack = (int)data2;
			}
			LitJson.Solleren.JsonData data3;
			if (jsonData.TryGetValue("total_destroy", out data3)) {
				 obj.TotalDestroy = (int)data3;
			}
			LitJson.Solleren.JsonData data4;
			if (jsonData.TryGetValue("total_troop_count", out data4)) {
				 obj.TotalTroopCount = (int)data4;
			}
			return obj;
		}

		/// <summary>
		/// ToJsonParser List<UnitTroopStatus>
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static List<UnitTroopStatus> Create(this LitJson.Solleren.JsonData jsonData, List<UnitTroopStatus> dummy)
		{
			// List form of the UnitTroopStatus parser, with the same rules: null for a non-array
			// node, and a null entry for each non-object element.
			if (jsonData == null || !jsonData.IsArray) {
				 return null;
			}
			List<UnitTroopStatus> objList = new List<UnitTroopStatus>();
			for (int i = 0; i < jsonData.Count; i++){
				objList.Add (Create (jsonData[i], default(UnitTroopStatus)));
			}
			return objList;
		}

		/// <summary>
		/// ToJsonString UnitUnlockMaster
		/// </summary>
		/// <param name="item">this</param>
		public static string ToJson(this UnitUnlockMaster item)
		{
			return item == null ? "null" : item.ToString();
		}
		/// <summary>
		/// ToJsonData UnitUnlockMaster
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this UnitUnlockMaster item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}
		/// <summary>
		/// ToJsonData IEnumerable<UnitUnlockMaster>
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<UnitUnlockMaster> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		/// <summary>
		/// ToJsonParser UnitUnlockMaster
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static UnitUnlockMaster Create(this LitJson.Solleren.JsonData jsonData, UnitUnlockMaster dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				 return null;
			}
			// Only "message" is read, and it uses the string cast.
			UnitUnlockMaster obj = new UnitUnlockMaster();
			LitJson.Solleren.JsonData data;
			if (jsonData.TryGetValue("message", out data)) {
				 obj.Message = (string)data;
			}
			return obj;
		}

		/// <summary>
		/// ToJsonParser List<UnitUnlockMaster>
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static List<UnitUnlockMaster> Create(this LitJson.Solleren.JsonData jsonData, List<UnitUnlockMaster> dummy)
		{
			// Same list rules as the other parsers, applied to UnitUnlockMaster.
			if (jsonData == null || !jsonData.IsArray) {
				 return null;
			}
			List<UnitUnlockMaster> objList = new List<UnitUnlockMaster>();
			for (int i = 0; i < jsonData.Count; i++){
				objList.Add (Create (jsonData[i], default(UnitUnlockMaster)));
			}
			return objList;
		}

		/// <summary>
		/// ToJsonString UserPoint
		/// </summary>
		/// <param name="item">this</param>
		public static string ToJson(this UserPoint item)
		{
			return item == null ? "null" : item.ToString();
		}
		/// <summary>
		/// ToJsonData UserPoint
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this UserPoint item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}
		/// <summary>
		/// ToJsonData IEnumerable<UserPoint>
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<UserPoint> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		/// <summary>
		/// ToJsonParser UserPoint
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static UserPoint Create(this LitJson.Solleren.JsonData jsonData, UserPoint dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				 return null;
			}
			// The three point balances sp, cp and kp each use the int cast, and each is read only
			// when its key exists.
			UserPoint obj = new UserPoint();
			LitJson.Solleren.JsonData data;
			if (jsonData.TryGetValue("sp", out data)) {
				 obj.Sp = (int)data;
			}
			LitJson.Solleren.JsonData data1;
			if (jsonData.TryGetValue("cp", out data1)) {
				 obj.Cp = (int)data1;
			}
			LitJson.Solleren.JsonData data2;
			if (jsonData.TryGetValue("kp", out data2)) {
				 obj.Kp = (int)data2;
			}
			return obj;
		}

		/// <summary>
		/// ToJsonParser List<UserPoint>
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static List<UserPoint> Create(this LitJson.Solleren.JsonData jsonData, List<UserPoint> dummy)
		{
			// Same list rules as the other parsers, applied to UserPoint.
			if (jsonData == null || !jsonData.IsArray) {
				 return null;
			}
			List<UserPoint> objList = new List<UserPoint>();
			for (int i = 0; i < jsonData.Count; i++){
				objList.Add (Create (jsonData[i], default(UserPoint)));
			}
			return objList;
		}

		/// <summary>
		/// ToJsonString Village
		/// </summary>
		/// <param name="item">this</param>
		public static string ToJson(this Village item)
		{
			return item == null ? "null" : item.ToString();
		}
		/// <summary>
		/// ToJsonData Village
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this Village item)
		{
			return LitJson.Solleren.JsonMapper.ToObject(item.ToString());
		}
		/// <summary>
		/// ToJsonData IEnumerable<Village>
		/// </summary>
		/// <param name="item">this</param>
		public static LitJson.Solleren.JsonData ToJsonData(this IEnumerable<Village> list)
		{
			return list.ToJsonData(x => x.ToJsonData());
		}

		/// <summary>
		/// ToJsonParser Village
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static Village Create(this LitJson.Solleren.JsonData jsonData, Village dummy)
		{
			if (jsonData == null || !jsonData.IsObject) {
				 return null;
			}
			Village obj = new Village();
			LitJson.Solleren.JsonData data;
			if (jsonData.TryGetValue("village_id", out data)) {
				 obj.VillageId = (int)data;
			}
			LitJson.Solleren.JsonData data1;
			// The typed null selects the SimpleUser overload of Create. If "user" is present but
			// not an object, such as JSON null, User becomes null.
			if (jsonData.TryGetValue("user", out data1)) {
				 obj.User = Create(data1, (SimpleUser)null);
			}
			LitJson.Solleren.JsonData data2;
			if (jsonData.TryGetValue("village_name", out data2)) {
				 obj.VillageName = (string)data2;
			}
			LitJson.Solleren.JsonData data3;
			// Coordinates, type, troop cap and the other integer fields below all use a plain int
			// cast.
			if (jsonData.TryGetValue("village_x", out data3)) {
				 obj.VillageX = (int)data3;
			}
			LitJson.Solleren.JsonData data4;
			if (jsonData.TryGetValue("village_y", out data4)) {
				 obj.VillageY = (int)data4;
			}
			LitJson.Solleren.JsonData data6;
			if (jsonData.TryGetValue("village_type", out data6)) {
				 obj.VillageType = (int)data6;
			}
			LitJson.Solleren.JsonData data7;
			if (jsonData.TryGetValue("village_troop_max", out data7)) {
				 obj.VillageTroopMax = (int)data7;
			}
			LitJson.Solleren.JsonData data11;
			// card_cost_limit is the only Village field read with the double-or-int rule. For
			// example, 10 becomes 10.0.
			if (jsonData.TryGetValue("card_cost_limit", out data11)) {
				if (data11 != null && data11.IsDouble) {
				 obj.CardCostLimit = (double)data11;
				} else {
				 obj.CardCostLimit = (int)data11;
				}
			}
			LitJson.Solleren.JsonData data12;
			if (jsonData.TryGetValue("panel_pattern_id", out data12)) {
				 obj.PanelPatternId = (int)data12;
			}
			LitJson.Solleren.JsonData data14;
			if (jsonData.TryGetValue("population", out data14)) {
				 obj.Population = (int)data14;
			}
			LitJson.Solleren.JsonData data15;
			// extension_flg uses the bool cast, so it expects a JSON boolean rather than 0 or 1.
			if (jsonData.TryGetValue("extension_flg", out data15)) {
				 obj.ExtensionFlg = (bool)data15;
			}
			LitJson.Solleren.JsonData data16;
			if (jsonData.TryGetValue("staying_power_current", out data16)) {
				 obj.StayingPowerCurrent = (int)data16;
			}
			LitJson.Solleren.JsonData data17;
			if (jsonData.TryGetValue("staying_power_max", out data17)) {
				 obj.StayingPowerMax = (int)data17;
			}
			LitJson.Solleren.JsonData data18;
			// The typed null selects the List<Facility> overload of Create. A present key whose
			// value is not an array, such as JSON null, leaves Facility null rather than an empty
			// list.
			if (jsonData.TryGetValue("facility", out data18)) {
				 obj.Facility = Create(data18, (List<Facility>)null);
			}
			LitJson.Solleren.JsonData data19;
			// Like the card ids on Unit, ProtectDate ends up null both when the key is missing and
			// when its value is JSON null. It is kept as a raw string and not parsed into a date
			// here.
			if (jsonData.TryGetValue("protect_date", out data19)) { // 存在する時だけ処理だとしても、値がnullだったら追加
				 obj.ProtectDate = (string)data19;
			} else {
				obj.ProtectDate = null;
			}
			LitJson.Solleren.JsonData data21;
			if (jsonData.TryGetValue("background_id", out data21)) {
				 obj.BackgroundId = (int)data21;
			}
			LitJson.Solleren.JsonData data22;
			if (jsonData.TryGetValue("background_level", out data22)) {
				 obj.BackgroundLevel = (int)data22;
			}
			return obj;
		}

		/// <summary>
		/// ToJsonParser List<Village>
		/// </summary>
		/// <param name="dummy">dummy</param>
		public static List<Village> Create(this LitJson.Solleren.JsonData jsonData, List<Village> dummy)
		{
			// Village list parsing follows the same rules as the other list parsers: null for a
			// non-array node, order kept, and null entries for non-object elements.
			if (jsonData == null || !jsonData.IsArray) {
				 return null;
			}
			List<Village> objList = new List<Village>();
			for (int i = 0; i < jsonData.Count; i++){
				// Each element goes through the Village overload, which in turn calls the
				// SimpleUser and List<Facility> parsers. A single array can therefore fan out into
				// several levels of nested parsing.
				objList.Add (Create (jsonData[i], default(Village)));
			}
			return objList;
		}
	}
}
