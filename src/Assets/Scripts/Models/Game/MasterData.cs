/*
 * Holds the game's master tables as caches, each built from a name, a serializer and an API call
 * that fetches that table, and offers lookups over the loaded lists. By default LoadMasters waits
 * two end-of-frame yields and then starts loads for eight caches together, while each Await method
 * starts a load for one cache only if its data is still null. Versions must be set before any
 * load, because every load reads its version string from it. Most lookups read cache data without
 * a null check, so they need their cache loaded first. Advice entries are parsed from a
 * comma-separated text asset once and kept for later requests.
 */
namespace FennoRo.Models
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using Solleren.IteratorTasks;
	using FennoRo.Constant;
	using FennoRo.Models.Tasks;
	using FennoRo.RPC;
	using Constant;
	using UnityEngine;
	
	
	/// <summary>
	/// Because it implements IMockData, SetData can swap out the whole LoadMasters routine for a
	/// supplied task factory.
	/// </summary>
	public class MasterData : IMockData<Func<Task>>
	{
		/// <summary>
		/// Used by Await to start load tasks; it is assigned at the end of the constructor, and
		/// nothing before that point reads it.
		/// </summary>
		private readonly GameModel _game;
		/// <summary>
		/// Stays null until LoadMasters builds the default routine or SetData supplies one; after
		/// that, every LoadMasters call reuses it.
		/// </summary>
		private Func<Task> _loadMasters;


		/// <summary>
		/// The three delegates read game.DataPath, the world id and game.Api only when a loader
		/// calls them, so changes made after construction are still picked up.
		/// </summary>
		public MasterData(GameModel game)
		{
			Func<string> dataPath = delegate { return game.DataPath; };
			Func<string> worldId = delegate { return game.GetWorldId(); };
			Func<APIInterface> api = () => game.Api;

			Cards = new Cache<List<CardCharacterMaster>>(new CacheLoader<List<CardCharacterMaster>>(
				dataPath, worldId,
				"CardCharacterMaster", () => api().GetCardCharacterMasterAsync().Select(x => x.CardCharacterMst),
				new CardCharacterMasterSerializer()));

			Facilities = new Cache<List<FacilityMaster>>(new CacheLoader<List<FacilityMaster>>(
				dataPath, worldId,
				"FacilityMaster", () => api().GetFacilityMasterAsync().Select(x => x.FacilityMst),
				new FacilityMasterSerializer()));

			Skills = new Cache<List<SkillMaster>>(new CacheLoader<List<SkillMaster>>(
				dataPath, worldId,
				"SkillMaster", () => api().GetSkillMasterAsync().Select(x => x.SkillMst),
				new SkillMasterSerializer()));

			CardAbilitys = new Cache<List<CardAbilityMaster>>(new CacheLoader<List<CardAbilityMaster>>(
				dataPath, worldId,
				"CardAbilityMaster", () => api().GetCardAbilityMasterAsync().Select(x => x.CardAbilityMst),
				new CardAbilityMasterSerializer()));

			SmallMasters = new Cache<SmallMasters>(new CacheLoader<SmallMasters>(
				dataPath, worldId,
				"SmallMasters", () => api().GetSmallMastersAsync().Select(x => x.SmallMasters),
				new SmallMastersSerializer()));

			// Each map panel is loaded through this factory. For x=3 and y=12 the id is
			// "WorldMap0312". The panel load starts on GameModel.Current at once and is also
			// returned, and it uses MapVersion as it is when the factory runs.
			MapOutline = new MapOutline(1001, (x, y) =>
			{
				var id = String.Format("WorldMap{0:00}{1:00}", x, y);
				// The inner parameter is named y_ so it does not clash with the outer y, which
				// GetMapOutlineAsync needs.
				Func<Task<string>> api_task = () => api().GetMapOutlineAsync(x, y).Select(y_ => y_.MapTileInfoId);
				var loader = new MapOutlinePanelLoader(dataPath, worldId, id, api_task);
				var load_task = loader.Load(MapVersion);
				GameModel.Current.StartTask(load_task);
				return load_task;
			});

			MapTiles = new Cache<List<MapTileMaster>>(new CacheLoader<List<MapTileMaster>>(
				dataPath, worldId,
				"MapTileMaster", () => api().GetMapTileMasterAsync().Select(x => x.MapTileMst),
				new MapTileMasterSerializer()));

			ChargeItems = new Cache<List<ChargeItemMaster>>(new CacheLoader<List<ChargeItemMaster>>(
				dataPath, worldId,
				"ChargeMaster", () => api().GetChargeItemMasterAsync().Select(x => x.ChargeItemMst),
				new ChargeItemMasterSerializer()));

			UnitUnlockMessages = new Cache<List<UnitUnlockMaster>>(new CacheLoader<List<UnitUnlockMaster>>(
				dataPath, worldId,
				"UnitUnlockMaster", () => api().GetUnitUnlockMasterAsync().Select(x => x.UnitUnlockMaster),
				new UnitUnlockMasterSerializer()));

			this._game = game;
		}

		void IMockData<Func<Task>>.SetData(Func<Task> data)
		{
			this._loadMasters = data;
		}

		/// <summary>
		/// If the cache data is null, it starts a load through _game and returns that task.
		/// Otherwise it returns Task.Empty(), so callers can always wait on the result.
		/// </summary>
		private Task Await<T>(Cache<T> cache, string version)
		{
			if (cache.Data == null) {
				var load = cache.Load(version);
				_game.StartTask(load);
				return load;
			}

			return Task.Empty();
		}

		public Task AwaitFacilities()
		{
			return Await(Facilities, Versions.FacilityVersion);
		}

		public Task AwaitChargeItems()
		{
			return Await(ChargeItems, Versions.ChargeItemVersion);
		}

		public Task AwaitSmallMasters()
		{
			return Await(SmallMasters, Versions.SmallMastersVersion);
		}

		public Task AwaitUnitUnlockMessages()
		{
			return Await(UnitUnlockMessages, Versions.UnitUnlockVersion);
		}

		public Task AwaitMapTiles()
		{
			return Await(MapTiles, Versions.MapTileVersion);
		}

		public Task AwaitCards()
		{
			return Await(Cards, Versions.CardVersion);
		}


		public MasterVersion Versions { get; set; }
		public string MapVersion { get; set; }

		/// <summary>
		/// Loads only the skill, ability and small masters, with no frame delay. Unlike Await, it
		/// does not pass the tasks to StartTask here.
		/// </summary>
		public Task LoadMastersForRegist()
		{
			var load_tasks = new Task[] {
				Skills.Load(Versions.SkillVersion),
				CardAbilitys.Load(Versions.CardAbilityVersion),
				SmallMasters.Load(Versions.SmallMastersVersion)
			};

			return Task.WhenAllTask(load_tasks);
		}

		/// <summary>
		/// The factory is built once, but each call runs it again, so every call starts a new round
		/// of loads.
		/// </summary>
		public Task LoadMasters()
		{
			if (_loadMasters == null) {
				// The two-frame wait runs before any load begins, and the loads start only in the
				// continuation.
				_loadMasters = () => new Task(WaitFrame)
					.ContinueWithTask(delegate {
						var load_tasks = new Task[] {
							SmallMasters.Load(Versions.SmallMastersVersion),
							Cards.Load(Versions.CardVersion),
							Facilities.Load(Versions.FacilityVersion),
							Skills.Load(Versions.SkillVersion),
							CardAbilitys.Load(Versions.CardAbilityVersion),
							MapTiles.Load(Versions.MapTileVersion),
							ChargeItems.Load(Versions.ChargeItemVersion),
							UnitUnlockMessages.Load(Versions.UnitUnlockVersion)
						};

						return Task.WhenAllTask(load_tasks);
					});
			}

			return _loadMasters();
		}

		/// <summary>
		/// Yields two WaitForEndOfFrame steps, so the continuation runs after two frames have
		/// finished rendering.
		/// </summary>
		private IEnumerator WaitFrame()
		{
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
		}

		/// <summary>
		/// マップ情報
		/// </summary>
		public MapOutline MapOutline { get; private set; }

		/// <summary>
		/// カードマスター
		/// </summary>
		public Cache<List<CardCharacterMaster>> Cards { get; private set; }

		/// <summary>
		/// カードマスター情報の取得
		/// </summary>
		/// <param name="cardNumber">カードNo</param>
		/// <returns>カードマスター情報</returns>
		public CardCharacterMaster GetCardMaster(int? cardNumber)
		{
			// Scans the list in order and returns the first card whose number matches, or null if
			// none does. Cards.Data must be loaded, or the foreach throws.
			CardCharacterMaster result = null;

			foreach (CardCharacterMaster item in Cards.Data) {
				if (item.CardNumber == cardNumber) {
					result = item;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// 能力マスター
		/// </summary>
		public Cache<List<CardAbilityMaster>> CardAbilitys { get; private set; }

		public CardAbilityMaster GetAbilityMaster(int abilityId)
		{
			CardAbilityMaster result = null;

			foreach (CardAbilityMaster item in CardAbilitys.Data) {
				if (item.AbilityId == abilityId) {
					result = item;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// 戦闘力ランクマスター
		/// </summary>
		public List<CombatPowerRankMaster> CombatPowerRanks
		{
			get { return SmallMasters.Data.CombatPowerRankMaster; }
		}

		/// <summary>
		/// 戦闘力からランクを取得
		/// </summary>
		/// <param name="combatPower">戦闘力</param>
		/// <returns>ランク</returns>
		public int GetCombatPowerRank(int combatPower)
		{
			// Counts rank thresholds that combatPower reaches and stops at the first one it does
			// not, so the list must be ascending. With thresholds 100, 300, 600 and a power of
			// 350, the result is 2.
			int result = 0;

			foreach (CombatPowerRankMaster item in CombatPowerRanks) {
				if (combatPower >= item.NextCombatPower) {
					result++;
				} else {
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// 結成費用マスター
		/// </summary>
		public List<UnionCostMaster> UnionCosts
		{
			get { return SmallMasters.Data.UnionCostMaster; }
		}

		/// <summary>
		/// カードレアリティマスター
		/// </summary>
		public List<CardRarityMaster> CardRaritys
		{
			get { return SmallMasters.Data.CardRarityMaster; }
		}

		/// <summary>
		/// レアリティマスターの取得
		/// </summary>
		/// <param name="cardMst">カードマスター</param>
		/// <returns>レアリティマスター</returns>
		public CardRarityMaster GetRarityMaster(CardCharacterMaster cardMst)
		{
			CardRarityMaster result = null;

			// Returns the first rarity entry equal to the card's rarity, or null; cardMst must not
			// be null.
			foreach (CardRarityMaster item in CardRaritys) {
				if (cardMst.Rarity == item.Rarity) {
					result = item;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// マップマスター
		/// </summary>
		public Cache<List<MapTileMaster>> MapTiles { get; private set; }

		/// <summary>
		/// マップマスターの取得
		/// </summary>
		/// <param name="outlineId">枠ID</param>
		/// <returns>マップマスター</returns>
		public MapTileMaster GetMaptileMaster(int? outlineId)
		{
			MapTileMaster result = null;

			foreach (MapTileMaster item in MapTiles.Data) {
				if (item.MapTileInfoId == outlineId) {
					result = item;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// 征服度レベルマスター
		/// </summary>
		public List<TerritoryLevelMaster> TerritoryLevels
		{
			get { return SmallMasters.Data.TerritoryLevelMaster; }
		}

		public TerritoryLevelMaster GetTerritoryLevelMaster(int level)
		{
			// Levels start at 1 and map to list index level-1, so level 3 reads index 2. Zero,
			// negative or too-high levels return null.
			if (level < 1 || TerritoryLevels.Count < level) {
				return null;
			}

			return TerritoryLevels[level - 1];
		}

		public Cache<List<ChargeItemMaster>> ChargeItems { get; private set; }

		public ChargeItemMaster GetChargeMaster(ChargeItemMaster.ItemId id)
		{
			// Unlike the card, skill and map-tile lookups, this one returns null when the cache
			// has no data yet instead of throwing.
			if (ChargeItems.Data == null) {
				return null;
			}
			foreach (var item in ChargeItems.Data) {
				if (item.ChargeItemId == (int) id) {
					return item;
				}
			}
			return null;
		}

		public Cache<List<FacilityMaster>> Facilities { get; private set; }

		public FacilityMaster GetFacilityMaster(int? facilityId)
		{
			if (Facilities.Data == null) {
				return null;
			}
			foreach (var item in Facilities.Data) {
				if (item.FacilityId == facilityId) {
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Refreshes each facility's buildable state from the given villages and reports every
		/// facility that can be built anywhere to the advice system. It does nothing before
		/// facilities are loaded.
		/// </summary>
		public void UpdateCanBuildFacility(IEnumerable<Village> villages)
		{
			if (Facilities.Data == null) {
				return;
			}
			foreach (var item in Facilities.Data) {
				item.UpdateCanBuild(villages);
				if (item.GetCanBuildAny()) {
					GameModel.Current.Advice.UnlockNewFacility(item.FacilityId);
				}
			}
		}

		public Cache<List<SkillMaster>> Skills { get; private set; }

		public SkillMaster GetSkillMaster(int skillId)
		{
			foreach (var item in Skills.Data) {
				if (item.SkillId == skillId) {
					return item;
				}
			}
			return null;
		}

		public Cache<SmallMasters> SmallMasters { get; private set; }

		public List<int> RequireFameForVillageMaster
		{
			get { return SmallMasters.Data.RequireFameForVillageMaster; }
		}

		/// <summary>
		/// 征服度レベルマスター取得
		/// </summary>
		public List<TerritoryLevelMaster> GetTerritoryLevelMasters()
		{
			// Only the cache object is checked for null here; if Data is null, the property read
			// still throws.
			return SmallMasters != null ? SmallMasters.Data.TerritoryLevelMaster : null;
		}

		/// <summary>
		/// 属性弱点を取得
		/// </summary>
		/// <param name="element">属性</param>
		/// <returns>弱点属性</returns>
		public Constants.ElementType GetWeakElement(Constants.ElementType element)
		{
			// Find returns null when no entry matches, so this needs an entry for every element it
			// is asked about.
			List<ElementCompatibility> master = SmallMasters.Data.ElementCompatibilityMaster;
			var elementCompatibility = master.Find(e => e.Element == (int)element);
			return (Constants.ElementType)elementCompatibility.WeakElement;
		}

		/// <summary>
		/// 属性優位を取得
		/// </summary>
		/// <param name="element">属性</param>
		/// <returns>優位属性</returns>
		public Constants.ElementType GetAdvantageElement(Constants.ElementType element)
		{
			List<ElementCompatibility> master = SmallMasters.Data.ElementCompatibilityMaster;
			// This is the reverse of GetWeakElement: it finds the entry whose weak element is the
			// given one and returns that entry's element.
			var elementCompatibility = master.Find(e => e.WeakElement == (int)element);
			return (Constants.ElementType)elementCompatibility.Element;
		}

		/// <summary>
		/// 入手したカードと勲章のメッセージ
		/// </summary>
		public Cache<List<UnitUnlockMaster>> UnitUnlockMessages { get; private set; }

		/// <summary>
		/// Each line is read as key, message, title, duration, then an optional icon and card.
		/// Lines starting with "/" and lines with fewer than four fields are skipped. Commas inside
		/// a message would split it into extra fields. A repeated key keeps the later line.
		/// </summary>
		public static Dictionary<String, AdviceMaster> Parse(String masterData)
		{
			string[] reg = masterData.Split('\n');
			var result = new Dictionary<String, AdviceMaster>();
			foreach (string str in reg) {
				if (str.StartsWith("/")) {
					continue;
				}
				string[] schedule = str.Split(',');
				if (schedule.Length < 4) {
					continue;
				}

				// Removes a byte-order mark, which can only appear at the start of the first
				// line's key.
				var key = schedule[0].Replace("\uFEFF", string.Empty);
				// Turns a written backslash-n into a real line break. For example, "Hi\nthere"
				// becomes two lines.
				string message = schedule[1].Replace("\\n", "\n");
				string title = schedule[2].Replace(" ", string.Empty); // 空白があるのでTrim
				string value = schedule[3].Replace(" ", string.Empty);
				// int.Parse throws if the duration field is not a whole number after spaces are
				// removed, and that aborts the whole parse.
				var duration = int.Parse(value);
				String icon = schedule.ElementAtOrDefault(4);
				if (!String.IsNullOrEmpty(icon)) {
					icon = icon.Replace(" ", string.Empty);
				}
				String card = schedule.ElementAtOrDefault(5);
				if (String.IsNullOrEmpty(card)) {
					// If no card field is given, it falls back to the icon, which itself may be
					// null.
					card = icon;
				}
				var item = new AdviceMaster(key, message, title, duration, icon, card);
				result[key] = item;
			}
			return result;
		}
		
		/// <summary>
		/// Passes null to success if the key is null, the key is not found, or the parsed map is
		/// null. The callback may run later, once the asset text arrives.
		/// </summary>
		public void GetAdviceMaster(String key, Action<AdviceMaster> success)
		{
			InitializeAdviceMaster(m => {
				AdviceMaster result = null;
				if (m != null && key != null) {
					m.TryGetValue(key, out result);
				}
				success(result);
			});
		}

		/// <summary>
		/// Holds the parsed advice entries; it stays null until the first asset load finishes.
		/// </summary>
		Dictionary<String, AdviceMaster> _masterData;

		/// <summary>
		/// Parses the asset only while _masterData is null. Calls made before the first callback
		/// returns each request the text again.
		/// </summary>
		void InitializeAdviceMaster(Action<Dictionary<String, AdviceMaster>> success)
		{
			if (_masterData == null) {
				AssetManagerExtensions.GetAdviceMasterText(GameModel.Current.AssetLoader, x => {
					_masterData = Parse(x.text);
					success(_masterData);
				});
			} else {
				success(_masterData);
			}
		}

		public Task Func { get; set; }
	}

	public static class Extensions
	{
		/// <summary>
		/// 施設レベルマスター取得
		/// </summary>
		/// <param name="level">レベル</param>
		/// <returns>施設レベルマスター</returns>
		public static FacilityLevelMaster GetFacilityLevelMaster(this FacilityMaster master, int level)
		{
			// Returns the first level entry whose Level equals level, or null if none matches.
			foreach (FacilityLevelMaster item in master.FacilityLevelMst) {
				if (item.Level == level) {
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// 指定レベルまでの人口合計を取得
		/// </summary>
		/// <param name="level">レベル</param>
		/// <returns>人口合計</returns>
		public static int GetTotalPopulation(this FacilityMaster master, int level)
		{
			// Adds up the population of every level up to and including level. With levels 1, 2
			// and 3 worth 10, 20 and 30, level 2 gives 30.
			var result = 0;

			foreach (FacilityLevelMaster item in master.FacilityLevelMst) {
				if (item.Level <= level) {
					result += item.Population;
				}
			}

			return result;
		}
	}

	public class MobageSettingData
	{
		public int region;
		public int serverMode;
		public string consumerKey;
		public string consumerSecret;
		public string appKey;

		/// <summary>
		/// Copies each argument into the public field with the matching camel-case name.
		/// </summary>
		public MobageSettingData(int region, int server_mode, string consumer_key, string consumer_secret, string app_key)
		{
			this.region = region;
			this.serverMode = server_mode;
			this.consumerKey = consumer_key;
			this.consumerSecret = consumer_secret;
			this.appKey = app_key;
		}
	}
}
