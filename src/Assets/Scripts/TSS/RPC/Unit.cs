/*
 * Data record for a unit with three card slots and a move type code. One part adds helpers, and
 * EntityId gives UnitId as the entity key. The other part holds the plain properties, JSON output
 * in ToString and parsing through LitJson.
 */
using System.Collections.Generic;
using FennoRo.Models;

namespace FennoRo.RPC
{
	public partial class Unit : IEntityItem
	{
		public Unit()
		{
		}
		
		public Unit(int unitId, int villageId, int? frontCardId, int? middleCardId, int? backCardId, int moveType)
		{
			UnitId = unitId;
			VillageId = villageId;
			FrontCardId = frontCardId;
			MiddleCardId = middleCardId;
			BackCardId = backCardId;
			MoveType = moveType;
		}

		/// <summary>
		/// 隊の配置がすべて空のとき true を返す。
		/// </summary>
		public bool IsEmpty
		{
			get { return FrontCardId == null && MiddleCardId == null && BackCardId == null; }
		}

		/// <summary>
		/// 移動中なら true を返す。
		/// </summary>
		public bool IsMoving()
		{
			// Any code other than Stay or StayOther counts as moving, including Dungeon and codes
			// outside the enum.
			var moveType = (Models.UnitSet.MoveType) MoveType;
			return moveType != Models.UnitSet.MoveType.Stay
					&& moveType != Models.UnitSet.MoveType.StayOther;
		}

		#region IEntityItem メンバー

		public int EntityId
		{
			get { return UnitId; }
		}

		#endregion

		public int?[] CardIds
		{
			// The getter builds a new array on each call, so editing that array leaves the unit
			// unchanged.
			get {	return new int?[] {FrontCardId, MiddleCardId, BackCardId};	}
			// Reads indexes 0, 1 and 2 as front, middle and back, so the array needs at least
			// three entries.
			set
			{
				FrontCardId = value[0];
				MiddleCardId = value[1];
				BackCardId = value[2];
			}
		}
	}

	public partial class Unit
	{
		public int UnitId
		{
			get;
			set;
		}

		public int VillageId
		{
			get;
			set;
		}

		public int? FrontCardId
		{
			get;
			set;
		}

		public int? MiddleCardId
		{
			get;
			set;
		}

		public int? BackCardId
		{
			get;
			set;
		}

		public int MoveType
		{
			get;
			set;
		}

		public override string ToString()
		{
			// Writes a JSON object with snake_case keys; empty card slots become the literal null.
			var dst_ = new string[]
			{
				"\"unit_id\":" + UnitId.ToJson(),
				"\"village_id\":" + VillageId.ToJson(),
				"\"front_card_id\":" + (FrontCardId == null ? "null" : FrontCardId.ToJson()),
				"\"middle_card_id\":" + (MiddleCardId == null ? "null" : MiddleCardId.ToJson()),
				"\"back_card_id\":" + (BackCardId == null ? "null" : BackCardId.ToJson()),
				"\"move_type\":" + MoveType.ToJson() 
			};
			return "{" + string.Join(",",dst_) + "}";
		}

		#region JSON Decode

		/// <summary>
		/// Parse and ParseList build objects from JSON text through the LitJson mapper.
		/// </summary>
		public static Unit Parse(string json)
		{
			return LitJson.Solleren.JsonMapper.ToObject(json).Create((Unit)null);
		}

		public static List<Unit> ParseList(string json)
		{
			return LitJson.Solleren.JsonMapper.ToObject(json).Create((List<Unit>)null);
		}

		#endregion
	}
}
