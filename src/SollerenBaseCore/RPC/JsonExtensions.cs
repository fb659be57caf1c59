/*
 * Converts between LitJson `JsonData` trees and the program's model objects, one overload family
 * per model type. Each `Create` overload reads an object or array node into a new model instance
 * or list, and it returns null when the node is null or has the wrong JSON kind. Each `ToJson` and
 * `ToJsonData` overload goes the other way by taking the model's `ToString()` text. `ToJsonData`
 * parses that text back with `JsonMapper`, so these methods depend on each model's `ToString()`
 * producing valid JSON. Nested models are built by calling the matching `Create` overload for the
 * child node, so whole response trees are decoded by recursion through this class.
 */
using System.Collections.Generic;
using LitJson.Solleren;

namespace FennoRo.RPC
{
  public static partial class JsonExtensions
  {
    /// <summary>
    /// Converts a JSON array into a list of `Dungeon` objects. The `dummy` argument is never read;
    /// its static type only lets the compiler pick this overload among the many `Create` methods. A
    /// null node or a non-array node (for example an object or a string) gives null, not an empty
    /// list. An empty array `[]` gives an empty list.
    /// </summary>
    public static List<Dungeon> Create(this JsonData jsonData, List<Dungeon> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<Dungeon>();
      // Elements are taken in array order, so list index i matches JSON index i. An element that
      // is not a JSON object is not skipped: the single-item reader returns null for it, and that
      // null is added. For example, `[{...}, 5]` yields a two-item list whose second entry is
      // null.
      for (int i = 0; i < jsonData.Count; i++)
      {
        // The `(Dungeon)null` cast gives the argument a static type, which routes the call to the
        // single-`Dungeon` reader and not back into this list overload.
        result.Add(Create(jsonData[i], (Dungeon)null));
      }
      return result;
    }
    /// <summary>
    /// Produces JSON text for one item. A null item becomes the four-character literal `null`,
    /// which is valid JSON on its own. Any other item is written as whatever its `ToString()`
    /// returns.
    /// </summary>
    public static string ToJson(this DungeonCharacterGrowInfo item)
    {
      return item != null ? item.ToString() : "null";
    }
    /// <summary>
    /// Builds a `JsonData` tree by parsing the item's `ToString()` text, so that text must be
    /// well-formed JSON. There is no null guard here, unlike `ToJson`: a null item throws
    /// `NullReferenceException` at the `ToString()` call.
    /// </summary>
    public static JsonData ToJsonData(this DungeonCharacterGrowInfo item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    /// <summary>
    /// Delegates to the generic `ToJsonData(selector)` helper and passes the per-item `ToJsonData`
    /// as the converter. Every element therefore takes the same parse path, including the non-null
    /// requirement.
    /// </summary>
    public static JsonData ToJsonData(this IEnumerable<DungeonCharacterGrowInfo> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Reads one `DungeonCharacterGrowInfo` from a JSON object. Any node that is not an object
    /// returns null. Keys missing from the object leave the matching property at whatever value the
    /// constructor set.
    /// </summary>
    public static DungeonCharacterGrowInfo Create(this JsonData jsonData, DungeonCharacterGrowInfo dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new DungeonCharacterGrowInfo();
      JsonData card_id = null;
      // `TryGetValue` returns false only when the key is absent. If the key is present, the
      // explicit `(int)` conversion is applied to whatever value it holds.
      if (jsonData.TryGetValue("card_id", out card_id))
      {
        result.CardId = (int)card_id;
      }
      JsonData before_status = null;
      // The extra null check stops `ToJson()` from being called on a null node. The value is
      // serialized back to text and then mapped to `List<double>`, which converts the whole
      // numeric array in one step instead of element by element.
      if (jsonData.TryGetValue("before_status", out before_status) && before_status != null)
      {
        result.BeforeStatus = JsonMapper.ToObject<List<double>>(before_status.ToJson());
      }
      JsonData after_status = null;
      if (jsonData.TryGetValue("after_status", out after_status) && after_status != null)
      {
        // Same round-trip as for `before_status`. A present array such as `[10, 12.5]` becomes a
        // list holding 10.0 and 12.5.
        result.AfterStatus = JsonMapper.ToObject<List<double>>(after_status.ToJson());
      }
      return result;
    }
    /// <summary>
    /// Array reader for grow-info entries. `DungeonReport` uses it for its `character_grow` key. It
    /// follows the same rules as the other list readers: a non-array node gives null, and
    /// non-object elements become null entries.
    /// </summary>
    public static List<DungeonCharacterGrowInfo> Create(this JsonData jsonData, List<DungeonCharacterGrowInfo> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<DungeonCharacterGrowInfo>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (DungeonCharacterGrowInfo)null));
      }
      return result;
    }
    /// <summary>
    /// Null-tolerant text form of a report. It uses the same `ToString()` contract as the other
    /// `ToJson` overloads.
    /// </summary>
    public static string ToJson(this DungeonReport item)
    {
      return item != null ? item.ToString() : "null";
    }
    public static JsonData ToJsonData(this DungeonReport item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    public static JsonData ToJsonData(this IEnumerable<DungeonReport> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Builds a `DungeonReport` key by key. Some keys are optional and are forced to null when
    /// absent, while the others keep the constructor default. Nested lists are filled in through
    /// the `RewardItem` and `DungeonCharacterGrowInfo` list readers. A non-object node returns null
    /// before anything is allocated.
    /// </summary>
    public static DungeonReport Create(this JsonData jsonData, DungeonReport dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new DungeonReport();
      JsonData dungeon_report_id = null;
      if (jsonData.TryGetValue("dungeon_report_id", out dungeon_report_id))
      {
        result.DungeonReportId = (int)dungeon_report_id;
      }
      JsonData dungeon_type = null;
      if (jsonData.TryGetValue("dungeon_type", out dungeon_type))
      {
        result.DungeonType = (int)dungeon_type;
      }
      JsonData dungeon_name = null;
      if (jsonData.TryGetValue("dungeon_name", out dungeon_name))
      {
        result.DungeonName = (string)dungeon_name;
      }
      JsonData dungeon_campaign_expired_date = null;
      // An absent `dungeon_campaign_expired_date` is written as null explicitly. That makes the
      // result independent of any default the constructor may assign.
      if (jsonData.TryGetValue("dungeon_campaign_expired_date", out dungeon_campaign_expired_date))
      {
        result.DungeonCampaignExpiredDate = (string)dungeon_campaign_expired_date;
      }
      else
      {
        result.DungeonCampaignExpiredDate = null;
      }
      JsonData hunt_rate_before = null;
      // A JSON number may be stored as a double or as an int. `IsDouble` picks the conversion:
      // `2.5` goes through the double cast. A whole number such as `3` is not a double node, so it
      // goes through the int cast and is then assigned as 3.
      if (jsonData.TryGetValue("hunt_rate_before", out hunt_rate_before))
      {
        if (hunt_rate_before != null && hunt_rate_before.IsDouble)
        {
          result.HuntRateBefore = (double)hunt_rate_before;
        }
        else
        {
          // This branch also runs when the node is null, because the null test above only decides
          // whether the double path is taken.
          result.HuntRateBefore = (int)hunt_rate_before;
        }
      }
      JsonData hunt_rate_after = null;
      if (jsonData.TryGetValue("hunt_rate_after", out hunt_rate_after))
      {
        if (hunt_rate_after != null && hunt_rate_after.IsDouble)
        {
          result.HuntRateAfter = (double)hunt_rate_after;
        }
        else
        {
          result.HuntRateAfter = (int)hunt_rate_after;
        }
      }
      JsonData title_message = null;
      if (jsonData.TryGetValue("title_message", out title_message))
      {
        result.TitleMessage = (string)title_message;
      }
      JsonData reward_message = null;
      if (jsonData.TryGetValue("reward_message", out reward_message))
      {
        result.RewardMessage = (string)reward_message;
      }
      JsonData success_type = null;
      if (jsonData.TryGetValue("success_type", out success_type))
      {
        result.SuccessType = (int)success_type;
      }
      JsonData is_reward_full = null;
      if (jsonData.TryGetValue("is_reward_full", out is_reward_full))
      {
        result.IsRewardFull = (bool)is_reward_full;
      }
      JsonData reward = null;
      // `reward` has no else branch, so an absent key leaves `Reward` at its constructor default.
      // A present but non-array value becomes null through the list reader.
      if (jsonData.TryGetValue("reward", out reward))
      {
        result.Reward = Create(reward, (List<RewardItem>)null);
      }
      JsonData character_grow = null;
      if (jsonData.TryGetValue("character_grow", out character_grow))
      {
        // Every array element is decoded by the grow-info object reader shown above.
        result.CharacterGrow = Create(character_grow, (List<DungeonCharacterGrowInfo>)null);
      }
      JsonData is_goal = null;
      if (jsonData.TryGetValue("is_goal", out is_goal))
      {
        result.IsGoal = (bool)is_goal;
      }
      JsonData next_dungeon_message = null;
      // Same explicit-null rule as the campaign date. Here a missing message and a message decoded
      // from the present key are kept apart only by the value that ends up in the property.
      if (jsonData.TryGetValue("next_dungeon_message", out next_dungeon_message))
      {
        result.NextDungeonMessage = (string)next_dungeon_message;
      }
      else
      {
        result.NextDungeonMessage = null;
      }
      JsonData goal_reward = null;
      // Unlike `reward`, this key gets an explicit null when absent. Code that reads `GoalReward`
      // can therefore rely on null meaning that no goal-reward array was sent.
      if (jsonData.TryGetValue("goal_reward", out goal_reward))
      {
        result.GoalReward = Create(goal_reward, (List<RewardItem>)null);
      }
      else
      {
        result.GoalReward = null;
      }
      JsonData next_dungeon_type = null;
      // There are three outcomes. If the key is absent, the property is set to null. If the key is
      // present with a non-null node, the array is mapped. If the key is present but its node is
      // null, neither assignment runs and the constructor default remains.
      if (jsonData.TryGetValue("next_dungeon_type", out next_dungeon_type))
      {
        if (next_dungeon_type != null)
        {
          // `List<int?>` lets individual elements be null, so an array such as `[1, null, 3]` maps
          // without failing on its middle entry.
          result.NextDungeonType = JsonMapper.ToObject<List<int?>>(next_dungeon_type.ToJson());
        }
      }
      else
      {
        result.NextDungeonType = null;
      }
      return result;
    }
    /// <summary>
    /// List reader for reports. Each element becomes a `DungeonReport`, or a null entry when it is
    /// not an object.
    /// </summary>
    public static List<DungeonReport> Create(this JsonData jsonData, List<DungeonReport> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<DungeonReport>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (DungeonReport)null));
      }
      return result;
    }
    /// <summary>
    /// Text form of an element pairing. A null item becomes the literal `null`, and any other item
    /// uses its `ToString()` JSON.
    /// </summary>
    public static string ToJson(this ElementCompatibility item)
    {
      return item != null ? item.ToString() : "null";
    }
    public static JsonData ToJsonData(this ElementCompatibility item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    public static JsonData ToJsonData(this IEnumerable<ElementCompatibility> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Reads two integer keys, `element` and `weak_element`, into a new object. Either key may be
    /// missing, in which case that property keeps its default.
    /// </summary>
    public static ElementCompatibility Create(this JsonData jsonData, ElementCompatibility dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new ElementCompatibility();
      JsonData element = null;
      if (jsonData.TryGetValue("element", out element))
      {
        result.Element = (int)element;
      }
      JsonData weak_element = null;
      if (jsonData.TryGetValue("weak_element", out weak_element))
      {
        result.WeakElement = (int)weak_element;
      }
      return result;
    }
    public static List<ElementCompatibility> Create(this JsonData jsonData, List<ElementCompatibility> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<ElementCompatibility>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (ElementCompatibility)null));
      }
      return result;
    }
    public static string ToJson(this Expression item)
    {
      return item != null ? item.ToString() : "null";
    }
    public static JsonData ToJsonData(this Expression item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    public static JsonData ToJsonData(this IEnumerable<Expression> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Builds an `Expression` from its id and a per-level parameter array. The array is decoded by
    /// the `ExpressionParameter` list reader, so nesting goes three levels deep, down to lists of
    /// doubles.
    /// </summary>
    public static Expression Create(this JsonData jsonData, Expression dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new Expression();
      JsonData expression_id = null;
      if (jsonData.TryGetValue("expression_id", out expression_id))
      {
        result.ExpressionId = (int)expression_id;
      }
      JsonData parameters_by_level = null;
      if (jsonData.TryGetValue("parameters_by_level", out parameters_by_level))
      {
        // The list position matches the JSON array index. Any array entry that is not an object
        // becomes a null entry in `ParametersByLevel`.
        result.ParametersByLevel = Create(parameters_by_level, (List<ExpressionParameter>)null);
      }
      return result;
    }
    public static List<Expression> Create(this JsonData jsonData, List<Expression> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<Expression>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (Expression)null));
      }
      return result;
    }
    public static string ToJson(this ExpressionParameter item)
    {
      return item != null ? item.ToString() : "null";
    }
    public static JsonData ToJsonData(this ExpressionParameter item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    public static JsonData ToJsonData(this IEnumerable<ExpressionParameter> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Holds only a coefficient array. An object without `coefficients`, or with a null value
    /// there, still returns a non-null instance with that property untouched.
    /// </summary>
    public static ExpressionParameter Create(this JsonData jsonData, ExpressionParameter dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new ExpressionParameter();
      JsonData coefficients = null;
      // The null check and the re-serialize-then-map step work the same way as for the grow-info
      // status arrays.
      if (jsonData.TryGetValue("coefficients", out coefficients) && coefficients != null)
      {
        result.Coefficients = JsonMapper.ToObject<List<double>>(coefficients.ToJson());
      }
      return result;
    }
    public static List<ExpressionParameter> Create(this JsonData jsonData, List<ExpressionParameter> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<ExpressionParameter>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (ExpressionParameter)null));
      }
      return result;
    }
    public static string ToJson(this Facility item)
    {
      return item != null ? item.ToString() : "null";
    }
    public static JsonData ToJsonData(this Facility item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    public static JsonData ToJsonData(this IEnumerable<Facility> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Reads one `Facility` from integer ids, three status booleans and an optional past id. Only
    /// `past_facility_id` is forced to null when absent.
    /// </summary>
    public static Facility Create(this JsonData jsonData, Facility dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new Facility();
      JsonData village_id = null;
      if (jsonData.TryGetValue("village_id", out village_id))
      {
        result.VillageId = (int)village_id;
      }
      JsonData panel_id = null;
      if (jsonData.TryGetValue("panel_id", out panel_id))
      {
        result.PanelId = (int)panel_id;
      }
      JsonData facility_id = null;
      if (jsonData.TryGetValue("facility_id", out facility_id))
      {
        result.FacilityId = (int)facility_id;
      }
      JsonData facility_level = null;
      if (jsonData.TryGetValue("facility_level", out facility_level))
      {
        result.FacilityLevel = (int)facility_level;
      }
      JsonData is_building = null;
      if (jsonData.TryGetValue("is_building", out is_building))
      {
        result.IsBuilding = (bool)is_building;
      }
      JsonData is_rebuilding = null;
      if (jsonData.TryGetValue("is_rebuilding", out is_rebuilding))
      {
        result.IsRebuilding = (bool)is_rebuilding;
      }
      JsonData is_destroying = null;
      if (jsonData.TryGetValue("is_destroying", out is_destroying))
      {
        result.IsDestroying = (bool)is_destroying;
      }
      JsonData past_facility_id = null;
      if (jsonData.TryGetValue("past_facility_id", out past_facility_id))
      {
        // The nullable `int?` conversion lets the property hold no value as well as an id. The
        // else branch below assigns null when the key is missing.
        result.PastFacilityId = (int?)past_facility_id;
      }
      else
      {
        result.PastFacilityId = null;
      }
      return result;
    }
    public static List<Facility> Create(this JsonData jsonData, List<Facility> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<Facility>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (Facility)null));
      }
      return result;
    }
    public static string ToJson(this FacilityLevelMaster item)
    {
      return item != null ? item.ToString() : "null";
    }
    public static JsonData ToJsonData(this FacilityLevelMaster item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    public static JsonData ToJsonData(this IEnumerable<FacilityLevelMaster> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Reads one level row of a facility. `build_cost` is a nested object rather than an array, so
    /// it goes through the single `ResourceSet` reader.
    /// </summary>
    public static FacilityLevelMaster Create(this JsonData jsonData, FacilityLevelMaster dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new FacilityLevelMaster();
      JsonData facility_id = null;
      if (jsonData.TryGetValue("facility_id", out facility_id))
      {
        result.FacilityId = (int)facility_id;
      }
      JsonData level = null;
      if (jsonData.TryGetValue("level", out level))
      {
        result.Level = (int)level;
      }
      JsonData build_cost = null;
      if (jsonData.TryGetValue("build_cost", out build_cost))
      {
        // A `build_cost` that is present but is not a JSON object gives a null `BuildCost`,
        // because the `ResourceSet` reader rejects non-object nodes.
        result.BuildCost = Create(build_cost, (ResourceSet)null);
      }
      JsonData population = null;
      if (jsonData.TryGetValue("population", out population))
      {
        result.Population = (int)population;
      }
      JsonData time_required = null;
      if (jsonData.TryGetValue("time_required", out time_required))
      {
        result.TimeRequired = (int)time_required;
      }
      JsonData bonus = null;
      if (jsonData.TryGetValue("bonus", out bonus))
      {
        result.Bonus = (string)bonus;
      }
      return result;
    }
    public static List<FacilityLevelMaster> Create(this JsonData jsonData, List<FacilityLevelMaster> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<FacilityLevelMaster>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (FacilityLevelMaster)null));
      }
      return result;
    }
    public static string ToJson(this FacilityMaster item)
    {
      return item != null ? item.ToString() : "null";
    }
    public static JsonData ToJsonData(this FacilityMaster item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    public static JsonData ToJsonData(this IEnumerable<FacilityMaster> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Builds a `FacilityMaster` with scalar settings, flags and two nested arrays. `group_id`,
    /// `rebuild_facility_id` and `dependence_facility_group_mst` become null when absent. The other
    /// keys keep constructor defaults.
    /// </summary>
    public static FacilityMaster Create(this JsonData jsonData, FacilityMaster dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new FacilityMaster();
      JsonData facility_id = null;
      if (jsonData.TryGetValue("facility_id", out facility_id))
      {
        result.FacilityId = (int)facility_id;
      }
      JsonData facility_name = null;
      if (jsonData.TryGetValue("facility_name", out facility_name))
      {
        result.FacilityName = (string)facility_name;
      }
      JsonData group_id = null;
      if (jsonData.TryGetValue("group_id", out group_id))
      {
        // Read as `int?`, matching `rebuild_facility_id` further down. Both get an explicit null
        // when the key is absent.
        result.GroupId = (int?)group_id;
      }
      else
      {
        result.GroupId = null;
      }
      JsonData max_level = null;
      if (jsonData.TryGetValue("max_level", out max_level))
      {
        result.MaxLevel = (int)max_level;
      }
      JsonData max_count = null;
      if (jsonData.TryGetValue("max_count", out max_count))
      {
        result.MaxCount = (int)max_count;
      }
      JsonData rebuild_facility_id = null;
      if (jsonData.TryGetValue("rebuild_facility_id", out rebuild_facility_id))
      {
        result.RebuildFacilityId = (int?)rebuild_facility_id;
      }
      else
      {
        result.RebuildFacilityId = null;
      }
      JsonData comment = null;
      if (jsonData.TryGetValue("comment", out comment))
      {
        result.Comment = (string)comment;
      }
      JsonData display_order = null;
      if (jsonData.TryGetValue("display_order", out display_order))
      {
        result.DisplayOrder = (int)display_order;
      }
      JsonData can_build_home = null;
      if (jsonData.TryGetValue("can_build_home", out can_build_home))
      {
        result.CanBuildHome = (bool)can_build_home;
      }
      JsonData can_build_base = null;
      if (jsonData.TryGetValue("can_build_base", out can_build_base))
      {
        result.CanBuildBase = (bool)can_build_base;
      }
      JsonData in_build_menu = null;
      if (jsonData.TryGetValue("in_build_menu", out in_build_menu))
      {
        result.InBuildMenu = (bool)in_build_menu;
      }
      JsonData is_material = null;
      if (jsonData.TryGetValue("is_material", out is_material))
      {
        result.IsMaterial = (bool)is_material;
      }
      JsonData should_reload = null;
      if (jsonData.TryGetValue("should_reload", out should_reload))
      {
        result.ShouldReload = (bool)should_reload;
      }
      JsonData dependence_facility_group_mst = null;
      if (jsonData.TryGetValue("dependence_facility_group_mst", out dependence_facility_group_mst))
      {
        // The dependency groups are decoded as a list of `DependenceFacilityMasterGroup`. An
        // absent key gives null, not an empty list.
        result.DependenceFacilityGroupMst = Create(dependence_facility_group_mst, (List<DependenceFacilityMasterGroup>)null);
      }
      else
      {
        result.DependenceFacilityGroupMst = null;
      }
      JsonData facility_level_mst = null;
      if (jsonData.TryGetValue("facility_level_mst", out facility_level_mst))
      {
        // This key has no else branch. When it is absent, `FacilityLevelMst` keeps its constructor
        // value. When it is present, each element goes through the `FacilityLevelMaster` reader
        // above.
        result.FacilityLevelMst = Create(facility_level_mst, (List<FacilityLevelMaster>)null);
      }
      return result;
    }
    public static List<FacilityMaster> Create(this JsonData jsonData, List<FacilityMaster> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<FacilityMaster>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (FacilityMaster)null));
      }
      return result;
    }
    public static string ToJson(this Fame item)
    {
      return item != null ? item.ToString() : "null";
    }
    public static JsonData ToJsonData(this Fame item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    public static JsonData ToJsonData(this IEnumerable<Fame> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Reads `current` and `total`, each accepting either double or integer JSON numbers, and an
    /// integer `next_time`.
    /// </summary>
    public static Fame Create(this JsonData jsonData, Fame dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new Fame();
      JsonData current = null;
      if (jsonData.TryGetValue("current", out current))
      {
        // For example, `"current": 12.75` takes the double cast, while `"current": 12` takes the
        // int cast.
        if (current != null && current.IsDouble)
        {
          result.Current = (double)current;
        }
        else
        {
          result.Current = (int)current;
        }
      }
      JsonData total = null;
      if (jsonData.TryGetValue("total", out total))
      {
        if (total != null && total.IsDouble)
        {
          result.Total = (double)total;
        }
        else
        {
          result.Total = (int)total;
        }
      }
      JsonData next_time = null;
      if (jsonData.TryGetValue("next_time", out next_time))
      {
        // `next_time` uses only the int conversion and has no `IsDouble` branch, unlike the two
        // fields above.
        result.NextTime = (int)next_time;
      }
      return result;
    }
    public static List<Fame> Create(this JsonData jsonData, List<Fame> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<Fame>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (Fame)null));
      }
      return result;
    }
    public static string ToJson(this GameWorld item)
    {
      return item != null ? item.ToString() : "null";
    }
    public static JsonData ToJsonData(this GameWorld item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    public static JsonData ToJsonData(this IEnumerable<GameWorld> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Decodes one world entry. The fields are mostly strings and booleans, with a nested
    /// `MasterVersion` object. `reason_for_deletion` and `maintenance_comment` are forced to null
    /// when absent, and every other key keeps its default.
    /// </summary>
    public static GameWorld Create(this JsonData jsonData, GameWorld dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new GameWorld();
      JsonData world_id = null;
      if (jsonData.TryGetValue("world_id", out world_id))
      {
        result.WorldId = (int)world_id;
      }
      JsonData world_name = null;
      if (jsonData.TryGetValue("world_name", out world_name))
      {
        result.WorldName = (string)world_name;
      }
      JsonData world_comment = null;
      if (jsonData.TryGetValue("world_comment", out world_comment))
      {
        result.WorldComment = (string)world_comment;
      }
      JsonData base_url = null;
      if (jsonData.TryGetValue("base_url", out base_url))
      {
        result.BaseUrl = (string)base_url;
      }
      JsonData game_version = null;
      if (jsonData.TryGetValue("game_version", out game_version))
      {
        result.GameVersion = (string)game_version;
      }
      JsonData world_period = null;
      if (jsonData.TryGetValue("world_period", out world_period))
      {
        result.WorldPeriod = (string)world_period;
      }
      JsonData current_flg = null;
      if (jsonData.TryGetValue("current_flg", out current_flg))
      {
        result.CurrentFlg = (bool)current_flg;
      }
      JsonData before_regist_flg = null;
      if (jsonData.TryGetValue("before_regist_flg", out before_regist_flg))
      {
        result.BeforeRegistFlg = (bool)before_regist_flg;
      }
      JsonData regist_flg = null;
      if (jsonData.TryGetValue("regist_flg", out regist_flg))
      {
        result.RegistFlg = (bool)regist_flg;
      }
      JsonData is_max_regist_count = null;
      if (jsonData.TryGetValue("is_max_regist_count", out is_max_regist_count))
      {
        result.IsMaxRegistCount = (bool)is_max_regist_count;
      }
      JsonData taking_over_flg = null;
      if (jsonData.TryGetValue("taking_over_flg", out taking_over_flg))
      {
        result.TakingOverFlg = (bool)taking_over_flg;
      }
      JsonData master_version = null;
      if (jsonData.TryGetValue("master_version", out master_version))
      {
        // A nested object handled by the `MasterVersion` object reader. A non-object value gives
        // null.
        result.MasterVersion = Create(master_version, (MasterVersion)null);
      }
      JsonData world_end_date = null;
      if (jsonData.TryGetValue("world_end_date", out world_end_date))
      {
        result.WorldEndDate = (string)world_end_date;
      }
      JsonData is_world_end_date_visible = null;
      if (jsonData.TryGetValue("is_world_end_date_visible", out is_world_end_date_visible))
      {
        result.IsWorldEndDateVisible = (bool)is_world_end_date_visible;
      }
      JsonData reason_for_deletion = null;
      // Absence is written as null here and for `maintenance_comment`, so code reading these
      // fields can test for null directly.
      if (jsonData.TryGetValue("reason_for_deletion", out reason_for_deletion))
      {
        result.ReasonForDeletion = (string)reason_for_deletion;
      }
      else
      {
        result.ReasonForDeletion = null;
      }
      JsonData maintenance_comment = null;
      if (jsonData.TryGetValue("maintenance_comment", out maintenance_comment))
      {
        result.MaintenanceComment = (string)maintenance_comment;
      }
      else
      {
        result.MaintenanceComment = null;
      }
      JsonData can_invite = null;
      if (jsonData.TryGetValue("can_invite", out can_invite))
      {
        result.CanInvite = (bool)can_invite;
      }
      return result;
    }
    public static List<GameWorld> Create(this JsonData jsonData, List<GameWorld> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<GameWorld>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (GameWorld)null));
      }
      return result;
    }
    public static string ToJson(this HuntDetail item)
    {
      return item != null ? item.ToString() : "null";
    }
    public static JsonData ToJsonData(this HuntDetail item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    public static JsonData ToJsonData(this IEnumerable<HuntDetail> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Reads hunt timing ids, a detail string, a selectable flag and a rate that may be sent as an
    /// int or a double.
    /// </summary>
    public static HuntDetail Create(this JsonData jsonData, HuntDetail dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new HuntDetail();
      JsonData hunt_time = null;
      if (jsonData.TryGetValue("hunt_time", out hunt_time))
      {
        result.HuntTime = (int)hunt_time;
      }
      JsonData hunt_time_id = null;
      if (jsonData.TryGetValue("hunt_time_id", out hunt_time_id))
      {
        result.HuntTimeId = (int)hunt_time_id;
      }
      JsonData detail = null;
      if (jsonData.TryGetValue("detail", out detail))
      {
        result.Detail = (string)detail;
      }
      JsonData additional_hunt_rate = null;
      if (jsonData.TryGetValue("additional_hunt_rate", out additional_hunt_rate))
      {
        // Same `IsDouble` dispatch as the dungeon hunt rates. For example, `0.25` keeps its
        // fraction, while `1` goes through the int conversion.
        if (additional_hunt_rate != null && additional_hunt_rate.IsDouble)
        {
          result.AdditionalHuntRate = (double)additional_hunt_rate;
        }
        else
        {
          result.AdditionalHuntRate = (int)additional_hunt_rate;
        }
      }
      JsonData is_selectable = null;
      if (jsonData.TryGetValue("is_selectable", out is_selectable))
      {
        result.IsSelectable = (bool)is_selectable;
      }
      return result;
    }
    public static List<HuntDetail> Create(this JsonData jsonData, List<HuntDetail> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<HuntDetail>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (HuntDetail)null));
      }
      return result;
    }
    public static string ToJson(this KeyQuest item)
    {
      return item != null ? item.ToString() : "null";
    }
    public static JsonData ToJsonData(this KeyQuest item)
    {
      return JsonMapper.ToObject(item.ToString());
    }
    public static JsonData ToJsonData(this IEnumerable<KeyQuest> list)
    {
      return list.ToJsonData((x) => x.ToJsonData());
    }
    /// <summary>
    /// Builds a `KeyQuest` from balloon text lines, a name, a condition string and rewards. The
    /// balloon text and the rewards become null when their keys are absent.
    /// </summary>
    public static KeyQuest Create(this JsonData jsonData, KeyQuest dummy)
    {
      if (jsonData == null || jsonData.IsObject == false)
      {
        return null;
      }

      var result = new KeyQuest();
      JsonData balloon_text = null;
      // When the key is present with a non-null node, the array is mapped to `List<string>`. When
      // it is present but null, no assignment is made, the same three-way behaviour as
      // `next_dungeon_type`.
      if (jsonData.TryGetValue("balloon_text", out balloon_text))
      {
        if (balloon_text != null)
        {
          result.BalloonText = JsonMapper.ToObject<List<string>>(balloon_text.ToJson());
        }
      }
      else
      {
        result.BalloonText = null;
      }
      JsonData quest_name = null;
      if (jsonData.TryGetValue("quest_name", out quest_name))
      {
        result.QuestName = (string)quest_name;
      }
      JsonData quest_conditions = null;
      if (jsonData.TryGetValue("quest_conditions", out quest_conditions))
      {
        result.QuestConditions = (string)quest_conditions;
      }
      JsonData quest_reward = null;
      if (jsonData.TryGetValue("quest_reward", out quest_reward))
      {
        // Rewards use the shared `RewardItem` list reader, as `DungeonReport` does, so both place
        // the same element rules on their reward arrays.
        result.QuestReward = Create(quest_reward, (List<RewardItem>)null);
      }
      else
      {
        result.QuestReward = null;
      }
      return result;
    }
    /// <summary>
    /// List reader for key quests. It follows the same null and element rules as every other list
    /// overload here.
    /// </summary>
    public static List<KeyQuest> Create(this JsonData jsonData, List<KeyQuest> dummy)
    {
      if (jsonData == null || jsonData.IsArray == false)
      {
        return null;
      }

      var result = new List<KeyQuest>();
      for (int i = 0; i < jsonData.Count; i++)
      {
        result.Add(Create(jsonData[i], (KeyQuest)null));
      }
      return result;
    }
    /// <summary>
    /// Null-safe text form of a `LeagueDuel`. A null item becomes the literal `null`, and any other
    /// item becomes its `ToString()` output.
    /// </summary>
    public static string ToJson(this LeagueDuel item)
    {
      return item != null ? item.ToString() : "null";
    }
  }
}
