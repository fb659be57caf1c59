/*
 * Converts LitJson.Solleren JsonData trees into client model objects and lists, and converts those
 * objects back into JSON text or JsonData. Most model types get the same group of methods: ToJson
 * for a string, ToJsonData for one item, ToJsonData for a sequence, a Create that fills one object
 * from a JSON object, and a Create that maps a JSON array to a List. The Create overloads are
 * chosen only by the static type of a null second argument, so a nested field is parsed by calling
 * Create(child, (SomeType)null). Nested objects and lists recurse this way. No state is kept
 * between calls.
 */
using System.Collections.Generic;
using System.Collections;
using LitJson.Solleren;

namespace FennoRo.RPC {
public static partial class JsonExtensions {
  /// <summary>
  /// Maps a JSON array through the single-ResourceSet Create overload and keeps the array order.
  /// The dummy argument is never read. Only its static type picks this overload, so callers write
  /// Create(node, (List&lt;ResourceSet&gt;)null). A null node or any node that is not an array
  /// returns null instead of an empty list, while [] returns an empty list.
  /// </summary>
  public static System.Collections.Generic.List<ResourceSet> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<ResourceSet> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<ResourceSet>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      // The (ResourceSet)null cast selects the item overload, and each result is appended at the
      // index it had in the array.
      ary.Add(Create(jsonData[aryIndex], (ResourceSet)null));
    }
    return ary;
  }
  /// <summary>
  /// A null item becomes the JSON literal null. Otherwise the text is whatever
  /// ResourceStatus.ToString returns, so the result is valid JSON only if that override emits JSON.
  /// </summary>
  public static string ToJson (this ResourceStatus item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  /// <summary>
  /// Builds the tree by parsing the item's ToString text with JsonMapper.ToObject, so ToString must
  /// return well-formed JSON. Unlike ToJson there is no null check, and a null item throws
  /// NullReferenceException at the ToString call.
  /// </summary>
  public static LitJson.Solleren.JsonData ToJsonData (this ResourceStatus item) {
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  /// <summary>
  /// Passes the single-item ToJsonData above as the per-element converter to the generic
  /// ToJsonData&lt;T&gt; extension.
  /// </summary>
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<ResourceStatus> list) {
    return list.ToJsonData<ResourceStatus>(x => x.ToJsonData());
  }
  /// <summary>
  /// Fills a new ResourceStatus by probing each known snake_case key with TryGetValue. An absent
  /// key leaves that property as the constructor set it, and a present key overwrites it. A null
  /// node, or a node that is an array, number or string, returns null before any object is created.
  /// </summary>
  public static ResourceStatus Create (
    this LitJson.Solleren.JsonData jsonData, ResourceStatus dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new ResourceStatus();
    { LitJson.Solleren.JsonData child;
      // Each key sits in its own brace block so the local child can be declared again for every
      // field. The fame sub-object goes to the Fame overload, which the null cast selects.
      if (jsonData.TryGetValue("fame", out child)) { 
        item.Fame = Create (child, (Fame)null);
      }
    }
    { LitJson.Solleren.JsonData child;
      // current_resource and max_resource both go through the ResourceSet overload, so each
      // property is built separately from its own sub-object.
      if (jsonData.TryGetValue("current_resource", out child)) { 
        item.CurrentResource = Create (child, (ResourceSet)null);
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("max_resource", out child)) { 
        item.MaxResource = Create (child, (ResourceSet)null);
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("hour_money", out child)) { 
        // The hourly values and their bonus and charge-bonus variants are plain ints read with
        // JsonData's explicit int conversion. A missing key is never reset here, unlike the
        // nullable fields later in this file.
        item.HourMoney = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("hour_mana", out child)) { 
        item.HourMana = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("bonus_hour_money", out child)) { 
        item.BonusHourMoney = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("bonus_hour_mana", out child)) { 
        item.BonusHourMana = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("charge_bonus_hour_money", out child)) { 
        item.ChargeBonusHourMoney = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("charge_bonus_hour_mana", out child)) { 
        item.ChargeBonusHourMana = (int) child;
      }
    }
    return item;
  }
  public static System.Collections.Generic.List<ResourceStatus> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<ResourceStatus> dummy) {
    // Same array mapping as the ResourceSet list: null or non-array input gives null, and [] gives
    // an empty list.
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<ResourceStatus>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      // The item overload returns null for non-object nodes, and that null is still added. So [
      // {"hour_money": 5}, 3 ] yields two entries, the second one null, and entries are never
      // filtered out.
      ary.Add(Create(jsonData[aryIndex], (ResourceStatus)null));
    }
    return ary;
  }
  public static string ToJson (this RewardItem item) {
    // Same rule as the other ToJson methods: "null" for a null item, otherwise
    // RewardItem.ToString.
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this RewardItem item) {
    // Reparses ToString output, so it needs a non-null item whose ToString is JSON.
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<RewardItem> list) {
    return list.ToJsonData<RewardItem>(x => x.ToJsonData());
  }
  /// <summary>
  /// Reads a reward description. reward_type, count and name keep their constructor values when
  /// absent, and card_number is treated as optional.
  /// </summary>
  public static RewardItem Create (
    this LitJson.Solleren.JsonData jsonData, RewardItem dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new RewardItem();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("reward_type", out child)) { 
        item.RewardType = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("count", out child)) { 
        item.Count = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("card_number", out child)) { 
        // card_number is the only field here set explicitly to null when the key is missing. The
        // property therefore ends up null whenever the key is absent, whatever the constructor put
        // there.
        item.CardNumber = (int?) child;
      }
      else item.CardNumber = null;
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("name", out child)) { 
        // name is taken through JsonData's explicit string conversion, with no trimming or
        // validation.
        item.Name = (string) child;
      }
    }
    return item;
  }
  public static System.Collections.Generic.List<RewardItem> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<RewardItem> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<RewardItem>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      // Elements that are not objects become null entries. For example, [ {"count": 2}, "x" ]
      // gives a two-item list whose second item is null.
      ary.Add(Create(jsonData[aryIndex], (RewardItem)null));
    }
    return ary;
  }
  public static string ToJson (this SimpleUser item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this SimpleUser item) {
    // Like the other single-item ToJsonData methods, this depends on SimpleUser.ToString producing
    // parseable JSON.
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<SimpleUser> list) {
    return list.ToJsonData<SimpleUser>(x => x.ToJsonData());
  }
  /// <summary>
  /// Reads only user_id and user_name and ignores any other keys in the object. A non-object node
  /// returns null, which matters because SimpleVillage stores that result directly in its User
  /// property.
  /// </summary>
  public static SimpleUser Create (
    this LitJson.Solleren.JsonData jsonData, SimpleUser dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new SimpleUser();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("user_id", out child)) { 
        item.UserId = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("user_name", out child)) { 
        item.UserName = (string) child;
      }
    }
    return item;
  }
  public static System.Collections.Generic.List<SimpleUser> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<SimpleUser> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<SimpleUser>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      ary.Add(Create(jsonData[aryIndex], (SimpleUser)null));
    }
    return ary;
  }
  public static string ToJson (this SimpleVillage item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this SimpleVillage item) {
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<SimpleVillage> list) {
    return list.ToJsonData<SimpleVillage>(x => x.ToJsonData());
  }
  /// <summary>
  /// Builds a village from its identity, map position, owner, alliance and a set of optional NPC
  /// and protection fields. The required-looking ints keep their constructor values when missing,
  /// while the optional ones are forced to null.
  /// </summary>
  public static SimpleVillage Create (
    this LitJson.Solleren.JsonData jsonData, SimpleVillage dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new SimpleVillage();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("village_id", out child)) { 
        item.VillageId = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("village_type", out child)) { 
        item.VillageType = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("village_name", out child)) { 
        item.VillageName = (string) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("village_x", out child)) { 
        // village_x and village_y are read as two separate ints, and no range is checked here.
        item.VillageX = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("village_y", out child)) { 
        item.VillageY = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("user", out child)) { 
        // user goes through the SimpleUser overload above. If the key holds a non-object such as a
        // JSON string, that overload returns null and User is set to null.
        item.User = Create (child, (SimpleUser)null);
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("alliance", out child)) { 
        // alliance is parsed by the Alliance overload that the null cast selects.
        item.Alliance = Create (child, (Alliance)null);
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("population", out child)) { 
        // From population on, each optional field converts with (int?) or (string) when present
        // and is set to null when missing. Example: an object with only "village_id": 7 leaves
        // Population, ProtectDate, VillageLevel, NpcPower, EnemyCardNumber, NpcStayingPowerCurrent
        // and NpcStayingPowerMax all null.
        item.Population = (int?) child;
      }
      else item.Population = null;
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("protect_date", out child)) { 
        // protect_date is kept as the raw string, and no date parsing happens here.
        item.ProtectDate = (string) child;
      }
      else item.ProtectDate = null;
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("village_level", out child)) { 
        item.VillageLevel = (int?) child;
      }
      else item.VillageLevel = null;
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("npc_power", out child)) { 
        item.NpcPower = (int?) child;
      }
      else item.NpcPower = null;
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("enemy_card_number", out child)) { 
        item.EnemyCardNumber = (int?) child;
      }
      else item.EnemyCardNumber = null;
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("background_id", out child)) { 
        // background_id and background_level are non-nullable ints, so unlike the fields around
        // them they keep the constructor value when absent.
        item.BackgroundId = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("background_level", out child)) { 
        item.BackgroundLevel = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("npc_staying_power_current", out child)) { 
        item.NpcStayingPowerCurrent = (int?) child;
      }
      else item.NpcStayingPowerCurrent = null;
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("npc_staying_power_max", out child)) { 
        // npc_staying_power_max is read on its own, and nothing here checks it against
        // npc_staying_power_current.
        item.NpcStayingPowerMax = (int?) child;
      }
      else item.NpcStayingPowerMax = null;
    }
    return item;
  }
  public static System.Collections.Generic.List<SimpleVillage> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<SimpleVillage> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<SimpleVillage>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      // Keeps array order, and non-object elements become null entries, as in the other list
      // overloads.
      ary.Add(Create(jsonData[aryIndex], (SimpleVillage)null));
    }
    return ary;
  }
  public static string ToJson (this Skill item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this Skill item) {
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<Skill> list) {
    return list.ToJsonData<Skill>(x => x.ToJsonData());
  }
  /// <summary>
  /// Reads skill_id, skill_level and skill_exp as ints. Missing keys leave the constructor values,
  /// and a non-object node returns null.
  /// </summary>
  public static Skill Create (
    this LitJson.Solleren.JsonData jsonData, Skill dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new Skill();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("skill_id", out child)) { 
        item.SkillId = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("skill_level", out child)) { 
        item.SkillLevel = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("skill_exp", out child)) { 
        item.SkillExp = (int) child;
      }
    }
    return item;
  }
  public static System.Collections.Generic.List<Skill> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<Skill> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<Skill>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      // Each element is parsed by the Skill overload above, so a non-object element becomes null
      // in the list.
      ary.Add(Create(jsonData[aryIndex], (Skill)null));
    }
    return ary;
  }
  public static string ToJson (this SkillMaster item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this SkillMaster item) {
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<SkillMaster> list) {
    return list.ToJsonData<SkillMaster>(x => x.ToJsonData());
  }
  /// <summary>
  /// Fills a skill definition from its id, text, type, target and element ints, two int arrays and
  /// a list of Expression objects.
  /// </summary>
  public static SkillMaster Create (
    this LitJson.Solleren.JsonData jsonData, SkillMaster dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new SkillMaster();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("skill_id", out child)) { 
        item.SkillId = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("skill_name", out child)) { 
        item.SkillName = (string) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("skill_comment", out child)) { 
        item.SkillComment = (string) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("skill_type", out child)) { 
        item.SkillType = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("skill_target", out child)) { 
        item.SkillTarget = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("skill_element", out child)) { 
        item.SkillElement = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      // Integer arrays are not walked by a Create overload. The node is written back to text with
      // ToJson and reparsed by JsonMapper.ToObject<List<int>>. The child != null test keeps ToJson
      // from being called on a null node. When the key is missing, Exp keeps its constructor
      // value.
      if (jsonData.TryGetValue("exp", out child) && (child != null)) { 
        item.Exp = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<int>>(child.ToJson());
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("mp", out child) && (child != null)) { 
        // mp uses the same text round trip as exp, so its element conversion follows JsonMapper's
        // rules for List<int>.
        item.Mp = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<int>>(child.ToJson());
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("expression", out child)) { 
        // expression goes to the List<Expression> overload, and a missing key sets Expression
        // explicitly to null.
        item.Expression = Create (child, (System.Collections.Generic.List<Expression>)null);
      }
      else item.Expression = null;
    }
    return item;
  }
  public static System.Collections.Generic.List<SkillMaster> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<SkillMaster> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<SkillMaster>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      ary.Add(Create(jsonData[aryIndex], (SkillMaster)null));
    }
    return ary;
  }
  public static string ToJson (this SkillStock item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this SkillStock item) {
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<SkillStock> list) {
    return list.ToJsonData<SkillStock>(x => x.ToJsonData());
  }
  /// <summary>
  /// Reads stock_id and a nested skill object through the Skill overload above. A skill value that
  /// is not an object stores null in Skill.
  /// </summary>
  public static SkillStock Create (
    this LitJson.Solleren.JsonData jsonData, SkillStock dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new SkillStock();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("stock_id", out child)) { 
        item.StockId = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("skill", out child)) { 
        item.Skill = Create (child, (Skill)null);
      }
    }
    return item;
  }
  public static System.Collections.Generic.List<SkillStock> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<SkillStock> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<SkillStock>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      ary.Add(Create(jsonData[aryIndex], (SkillStock)null));
    }
    return ary;
  }
  public static string ToJson (this SmallMasters item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this SmallMasters item) {
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<SmallMasters> list) {
    return list.ToJsonData<SmallMasters>(x => x.ToJsonData());
  }
  /// <summary>
  /// Collects several master tables into one object. Five are object lists built by list Create
  /// overloads, one is a plain int list, two are scalar int limits, and one is a single nested
  /// object. Each table is read independently, so a missing key affects only its own property.
  /// </summary>
  public static SmallMasters Create (
    this LitJson.Solleren.JsonData jsonData, SmallMasters dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new SmallMasters();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("territory_level_master", out child)) { 
        // Uses the TerritoryLevelMaster list overload in this file. A non-array value stores null,
        // and each non-object element becomes a null entry.
        item.TerritoryLevelMaster = Create (child, (System.Collections.Generic.List<TerritoryLevelMaster>)null);
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("combat_power_rank_master", out child)) { 
        item.CombatPowerRankMaster = Create (child, (System.Collections.Generic.List<CombatPowerRankMaster>)null);
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("union_cost_master", out child)) { 
        item.UnionCostMaster = Create (child, (System.Collections.Generic.List<UnionCostMaster>)null);
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("card_rarity_master", out child)) { 
        item.CardRarityMaster = Create (child, (System.Collections.Generic.List<CardRarityMaster>)null);
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("require_fame_for_village_master", out child) && (child != null)) { 
        // require_fame_for_village_master is an int array, so it uses the ToJson-then-ToObject
        // round trip, guarded against a null child.
        item.RequireFameForVillageMaster = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<int>>(child.ToJson());
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("element_compatibility_master", out child)) { 
        item.ElementCompatibilityMaster = Create (child, (System.Collections.Generic.List<ElementCompatibility>)null);
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("train_troop_count_max", out child)) { 
        item.TrainTroopCountMax = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("reduce_time_dungeon_hunt_master", out child)) { 
        // reduce_time_dungeon_hunt_master is one object, not a list, so it goes through the
        // single-item overload.
        item.ReduceTimeDungeonHuntMaster = Create (child, (ReduceTimeDungeonHuntMaster)null);
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("skill_stock_limit", out child)) { 
        item.SkillStockLimit = (int) child;
      }
    }
    return item;
  }
  public static System.Collections.Generic.List<SmallMasters> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<SmallMasters> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<SmallMasters>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      ary.Add(Create(jsonData[aryIndex], (SmallMasters)null));
    }
    return ary;
  }
  public static string ToJson (this TakingOverSubWorldCards item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this TakingOverSubWorldCards item) {
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<TakingOverSubWorldCards> list) {
    return list.ToJsonData<TakingOverSubWorldCards>(x => x.ToJsonData());
  }
  /// <summary>
  /// Reads a world_id and its card_id int array. The array uses the text round trip and is left
  /// untouched when the key is missing or the child is null.
  /// </summary>
  public static TakingOverSubWorldCards Create (
    this LitJson.Solleren.JsonData jsonData, TakingOverSubWorldCards dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new TakingOverSubWorldCards();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("world_id", out child)) { 
        item.WorldId = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("card_id", out child) && (child != null)) { 
        item.CardId = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<int>>(child.ToJson());
      }
    }
    return item;
  }
  public static System.Collections.Generic.List<TakingOverSubWorldCards> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<TakingOverSubWorldCards> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<TakingOverSubWorldCards>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      ary.Add(Create(jsonData[aryIndex], (TakingOverSubWorldCards)null));
    }
    return ary;
  }
  public static string ToJson (this TakingOverWorldInfo item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this TakingOverWorldInfo item) {
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<TakingOverWorldInfo> list) {
    return list.ToJsonData<TakingOverWorldInfo>(x => x.ToJsonData());
  }
  /// <summary>
  /// user_name and card_count are reset to null when missing, while world_id, world_name and
  /// regist_flg keep their constructor values.
  /// </summary>
  public static TakingOverWorldInfo Create (
    this LitJson.Solleren.JsonData jsonData, TakingOverWorldInfo dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new TakingOverWorldInfo();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("world_id", out child)) { 
        item.WorldId = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("world_name", out child)) { 
        item.WorldName = (string) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("user_name", out child)) { 
        item.UserName = (string) child;
      }
      else item.UserName = null;
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("regist_flg", out child)) { 
        // regist_flg uses JsonData's explicit bool conversion, so the JSON value is expected to be
        // a boolean.
        item.RegistFlg = (bool) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("card_count", out child)) { 
        item.CardCount = (int?) child;
      }
      else item.CardCount = null;
    }
    return item;
  }
  public static System.Collections.Generic.List<TakingOverWorldInfo> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<TakingOverWorldInfo> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<TakingOverWorldInfo>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      ary.Add(Create(jsonData[aryIndex], (TakingOverWorldInfo)null));
    }
    return ary;
  }
  public static string ToJson (this TakingOverWorldItem item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this TakingOverWorldItem item) {
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<TakingOverWorldItem> list) {
    return list.ToJsonData<TakingOverWorldItem>(x => x.ToJsonData());
  }
  /// <summary>
  /// Reads item_name and item_count only. A non-object node returns null.
  /// </summary>
  public static TakingOverWorldItem Create (
    this LitJson.Solleren.JsonData jsonData, TakingOverWorldItem dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new TakingOverWorldItem();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("item_name", out child)) { 
        item.ItemName = (string) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("item_count", out child)) { 
        item.ItemCount = (int) child;
      }
    }
    return item;
  }
  public static System.Collections.Generic.List<TakingOverWorldItem> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<TakingOverWorldItem> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<TakingOverWorldItem>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      ary.Add(Create(jsonData[aryIndex], (TakingOverWorldItem)null));
    }
    return ary;
  }
  public static string ToJson (this TeamMember item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this TeamMember item) {
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<TeamMember> list) {
    return list.ToJsonData<TeamMember>(x => x.ToJsonData());
  }
  /// <summary>
  /// Reads grade, name and combat_power as plain values, plus card_numbers as an int array through
  /// the text round trip.
  /// </summary>
  public static TeamMember Create (
    this LitJson.Solleren.JsonData jsonData, TeamMember dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new TeamMember();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("grade", out child)) { 
        item.Grade = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("name", out child)) { 
        item.Name = (string) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("combat_power", out child)) { 
        item.CombatPower = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("card_numbers", out child) && (child != null)) { 
        // Reparsing card_numbers produces a new List<int>, not a view over the JsonData node.
        item.CardNumbers = LitJson.Solleren.JsonMapper.ToObject<System.Collections.Generic.List<int>>(child.ToJson());
      }
    }
    return item;
  }
  public static System.Collections.Generic.List<TeamMember> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<TeamMember> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<TeamMember>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      ary.Add(Create(jsonData[aryIndex], (TeamMember)null));
    }
    return ary;
  }
  public static string ToJson (this TerritoryLevelMaster item) {
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this TerritoryLevelMaster item) {
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<TerritoryLevelMaster> list) {
    return list.ToJsonData<TerritoryLevelMaster>(x => x.ToJsonData());
  }
  /// <summary>
  /// Reads the four numeric columns of one territory level row. SmallMasters reaches this method
  /// through the list overload below.
  /// </summary>
  public static TerritoryLevelMaster Create (
    this LitJson.Solleren.JsonData jsonData, TerritoryLevelMaster dummy) {
    if ((jsonData == null) || (!jsonData.IsObject)) {
      return null;
    }
    var item = new TerritoryLevelMaster();
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("bonus_material", out child)) { 
        item.BonusMaterial = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("bonus_defense", out child)) { 
        item.BonusDefense = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("fame_required", out child)) { 
        item.FameRequired = (int) child;
      }
    }
    { LitJson.Solleren.JsonData child;
      if (jsonData.TryGetValue("time_required", out child)) { 
        item.TimeRequired = (int) child;
      }
    }
    return item;
  }
  public static System.Collections.Generic.List<TerritoryLevelMaster> Create (
    this LitJson.Solleren.JsonData jsonData, System.Collections.Generic.List<TerritoryLevelMaster> dummy) {
    if ((jsonData == null) || (!jsonData.IsArray)) {
      return null;
    }
    var ary = new List<TerritoryLevelMaster>();
    for (int aryIndex = 0; aryIndex < jsonData.Count; ++aryIndex) {
      // Array order is kept, so the list index matches the position of each row in the JSON array.
      ary.Add(Create(jsonData[aryIndex], (TerritoryLevelMaster)null));
    }
    return ary;
  }
  public static string ToJson (this TroopEffectRatio item) {
    // Same null-to-"null" rule as the other ToJson methods, using TroopEffectRatio.ToString.
    return (item != null) ? /**/(item.ToString()) : /**/ "null";
  }
  public static LitJson.Solleren.JsonData ToJsonData (this TroopEffectRatio item) {
    // Requires a non-null item whose ToString returns well-formed JSON, because the text is parsed
    // by JsonMapper.ToObject.
    return LitJson.Solleren.JsonMapper.ToObject(item.ToString())
    ;
  }
  public static LitJson.Solleren.JsonData ToJsonData (this System.Collections.Generic.IEnumerable<TroopEffectRatio> list) {
    // Passes the single-item converter above to the generic ToJsonData<T> extension.
    return list.ToJsonData<TroopEffectRatio>(x => x.ToJsonData());
  }
}
}
