/*
 * Describes one map location: coordinates, type, name, an owning SimpleUser and Alliance, and
 * several numbers that may be absent, held as int? values. Parse and ParseList build it from JSON
 * through JsonMapper, and ToString writes it back as a JSON object whose keys follow the property
 * order. The nested User and Alliance are rendered by their own ToJson call, so their shape comes
 * from those types.
 */
namespace FennoRo.RPC {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LitJson.Solleren;

	public class SimpleVillage {
		public SimpleVillage() {
		}
		
		/// <summary>
		/// Takes all sixteen values in property order; the nullable parameters accept null to mean
		/// the value is absent, and ToString then writes that key as null.
		/// </summary>
		public SimpleVillage(int villageId, int villageType, String villageName, int villageX, int villageY, SimpleUser user, Alliance alliance, int? population, String protectDate, int? villageLevel, int? npcPower, int? enemyCardNumber, int backgroundId, int backgroundLevel, int? npcStayingPowerCurrent, int? npcStayingPowerMax) {
			this.VillageId = villageId;
			this.VillageType = villageType;
			this.VillageName = villageName;
			this.VillageX = villageX;
			this.VillageY = villageY;
			this.User = user;
			this.Alliance = alliance;
			this.Population = population;
			this.ProtectDate = protectDate;
			this.VillageLevel = villageLevel;
			this.NpcPower = npcPower;
			this.EnemyCardNumber = enemyCardNumber;
			this.BackgroundId = backgroundId;
			this.BackgroundLevel = backgroundLevel;
			this.NpcStayingPowerCurrent = npcStayingPowerCurrent;
			this.NpcStayingPowerMax = npcStayingPowerMax;
		}
		
		//村ID/NPCは0
		public int VillageId {
			get;
			set;
		}
		
		//0 プレイヤー制圧地、城、お楽しみマス、現在陥落中の制圧地 / 1 プレイヤー拠点 / 2 NPC拠点
		public int VillageType {
			get;
			set;
		}
		
		//NPCは固有名、それ以外は対象プレイヤーの拠点名
		public String VillageName {
			get;
			set;
		}
		
		public int VillageX {
			get;
			set;
		}
		
		public int VillageY {
			get;
			set;
		}
		
		public SimpleUser User {
			get;
			set;
		}
		
		public Alliance Alliance {
			get;
			set;
		}
		
		public int? Population {
			get;
			set;
		}
		
		public String ProtectDate {
			get;
			set;
		}
		
		public int? VillageLevel {
			get;
			set;
		}
		
		public int? NpcPower {
			get;
			set;
		}
		
		public int? EnemyCardNumber {
			get;
			set;
		}
		
		//支配地の背景ID
		//プレイヤー村で所持するものはこちら
		public int BackgroundId {
			get;
			set;
		}
		
		//支配地の背景レベル
		//プレイヤー村で所持するものはこちら
		public int BackgroundLevel {
			get;
			set;
		}
		
		public int? NpcStayingPowerCurrent {
			get;
			set;
		}
		
		public int? NpcStayingPowerMax {
			get;
			set;
		}
		/// <summary>
		/// Every key is present in every output: the six int? properties and ProtectDate get an
		/// explicit null branch, so Population set to null yields "population":null, while a set
		/// value goes through ToJson. VillageName, User and Alliance have no such branch and go
		/// straight to ToJson.
		/// </summary>
		public override String ToString() {
			var pairs = new String[] {
				"\"village_id\":" + this.VillageId.ToJson(),
				"\"village_type\":" + this.VillageType.ToJson(),
				"\"village_name\":" + this.VillageName.ToJson(),
				"\"village_x\":" + this.VillageX.ToJson(),
				"\"village_y\":" + this.VillageY.ToJson(),
				"\"user\":" + this.User.ToJson(),
				"\"alliance\":" + this.Alliance.ToJson(),
				"\"population\":" + (this.Population.HasValue ? this.Population.ToJson() : "null"),
				"\"protect_date\":" + (this.ProtectDate != null ? this.ProtectDate.ToJson() : "null"),
				"\"village_level\":" + (this.VillageLevel.HasValue ? this.VillageLevel.ToJson() : "null"),
				"\"npc_power\":" + (this.NpcPower.HasValue ? this.NpcPower.ToJson() : "null"),
				"\"enemy_card_number\":" + (this.EnemyCardNumber.HasValue ? this.EnemyCardNumber.ToJson() : "null"),
				"\"background_id\":" + this.BackgroundId.ToJson(),
				"\"background_level\":" + this.BackgroundLevel.ToJson(),
				"\"npc_staying_power_current\":" + (this.NpcStayingPowerCurrent.HasValue ? this.NpcStayingPowerCurrent.ToJson() : "null"),
				"\"npc_staying_power_max\":" + (this.NpcStayingPowerMax.HasValue ? this.NpcStayingPowerMax.ToJson() : "null"),
			};
			return "{" + String.Join(",", pairs) + "}";
		}
		/// <summary>
		/// Reads the JSON text into a JsonData tree, then Create maps it onto a SimpleVillage; the
		/// SimpleVillage-typed null's static type picks the overload.
		/// </summary>
		public static SimpleVillage Parse(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((SimpleVillage)null);
		}
		public static List<SimpleVillage> ParseList(String json) {
			var data = JsonMapper.ToObject(json);
			return data.Create((List<SimpleVillage>)null);
		}
	}
}
