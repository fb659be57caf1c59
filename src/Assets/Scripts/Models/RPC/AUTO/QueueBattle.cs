/*
 * Represents one queued battle operation: when it was created and scheduled, which village and
 * unit it uses, source and target map coordinates, an optional reload time, the users on both
 * sides and an optional dungeon name. It implements IQueueItem and otherwise only stores values.
 * ToString writes them as a snake_case JSON object, and Parse and ParseList read them back through
 * LitJson.Solleren.JsonMapper and JsonExtensions.Create.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using FennoRo.RPC;

namespace FennoRo.RPC
{
    public class QueueBattle : IQueueItem
    {
        public QueueBattle()
        {
        }

        /// <summary>
        /// Every argument is stored unchanged; the two SimpleUser objects are kept by reference and
        /// not cloned.
        /// </summary>
        public QueueBattle(int queueId, string createDate, string reserveDate, int operationKindId, int villageId, int fromX, int fromY, int targetX, int targetY, int unitId, int? reloadTime, SimpleUser dispatchUser, SimpleUser targetUser, string dungeonName)
        {
            this.QueueId = queueId;
            this.CreateDate = createDate;
            this.ReserveDate = reserveDate;
            this.OperationKindId = operationKindId;
            this.VillageId = villageId;
            this.FromX = fromX;
            this.FromY = fromY;
            this.TargetX = targetX;
            this.TargetY = targetY;
            this.UnitId = unitId;
            this.ReloadTime = reloadTime;
            this.DispatchUser = dispatchUser;
            this.TargetUser = targetUser;
            this.DungeonName = dungeonName;
        }

        public int QueueId { get; set; }

        /// <summary>
        /// Dates are kept as strings; nothing in this class parses them or checks their format.
        /// </summary>
        public string CreateDate { get; set; }

        public string ReserveDate { get; set; }

        public int OperationKindId { get; set; }

        public int VillageId { get; set; }

        /// <summary>
        /// From and target coordinates are independent ints with no range check here.
        /// </summary>
        public int FromX { get; set; }

        public int FromY { get; set; }

        public int TargetX { get; set; }

        public int TargetY { get; set; }

        public int UnitId { get; set; }

        /// <summary>
        /// Optional; ToString writes the literal null when it has no value.
        /// </summary>
        public int? ReloadTime { get; set; }

        /// <summary>
        /// Either user may be null, and ToString then writes null instead of passing it to ToJson.
        /// </summary>
        public SimpleUser DispatchUser { get; set; }

        public SimpleUser TargetUser { get; set; }

        public string DungeonName { get; set; }

        /// <summary>
        /// Keys follow the constructor order. The non-nullable ints and both date strings are
        /// passed straight to ToJson, while the four optional members are checked for null first.
        /// </summary>
        public override string ToString()
        {
            var a = new List<string>();
            a.Add("\"queue_id\":" + JsonExtensions.ToJson(this.QueueId));
            a.Add("\"create_date\":" + JsonExtensions.ToJson(this.CreateDate));
            a.Add("\"reserve_date\":" + JsonExtensions.ToJson(this.ReserveDate));
            a.Add("\"operation_kind_id\":" + JsonExtensions.ToJson(this.OperationKindId));
            a.Add("\"village_id\":" + JsonExtensions.ToJson(this.VillageId));
            a.Add("\"from_x\":" + JsonExtensions.ToJson(this.FromX));
            a.Add("\"from_y\":" + JsonExtensions.ToJson(this.FromY));
            a.Add("\"target_x\":" + JsonExtensions.ToJson(this.TargetX));
            a.Add("\"target_y\":" + JsonExtensions.ToJson(this.TargetY));
            a.Add("\"unit_id\":" + JsonExtensions.ToJson(this.UnitId));
            a.Add("\"reload_time\":" + ((this.ReloadTime != null) ? JsonExtensions.ToJson(this.ReloadTime) : "null"));
            a.Add("\"dispatch_user\":" + ((this.DispatchUser != null) ? JsonExtensions.ToJson(this.DispatchUser) : "null"));
            a.Add("\"target_user\":" + ((this.TargetUser != null) ? JsonExtensions.ToJson(this.TargetUser) : "null"));
            a.Add("\"dungeon_name\":" + ((this.DungeonName != null) ? JsonExtensions.ToJson(this.DungeonName) : "null"));
            return "{" + string.Join(",", a.ToArray()) + "}";
        }

        public static QueueBattle Parse(string json)
        {
            return JsonExtensions.Create<QueueBattle>(LitJson.Solleren.JsonMapper.ToObject(json), (QueueBattle)null);
        }

        public static List<QueueBattle> ParseList(string json)
        {
            // Same steps as Parse, but Create is asked for a List<QueueBattle> as the target type.
            return JsonExtensions.Create<List<QueueBattle>>(LitJson.Solleren.JsonMapper.ToObject(json), (List<QueueBattle>)null);
        }
    }
}
