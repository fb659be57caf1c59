/*
 * Parses a game world response with a list of worlds, nested version objects and null fields, then
 * reads two of its fields. It checks that writing the response back gives the same JSON.
 */
using FennoRo.RPC;
using LitJson.Solleren;
using Xunit;

namespace FennoRo.Tests
{
    public class RpcResponseTests
    {
        // A response with a nested list, nested objects and null fields, parsed and written back.
        [Fact]
        public void ResponseParsedFromJsonIsWrittenBackTheSame()
        {
            const string json = "{\"game_world\":[{\"world_id\":1,\"world_name\":\"Fenno\",\"world_comment\":\"open\",\"base_url\":\"http://127.0.0.1:1/world/1\","
                + "\"game_version\":\"1.0.0\",\"world_period\":\"2026/11/10~2027/03/10\",\"current_flg\":true,\"before_regist_flg\":false,\"regist_flg\":true,"
                + "\"is_max_regist_count\":false,\"taking_over_flg\":false,\"master_version\":{\"card_version\":\"a\",\"card_ability_version\":\"b\",\"lot_card_version\":\"c\","
                + "\"facility_version\":\"d\",\"map_tile_version\":\"e\",\"skill_version\":\"f\",\"charge_item_version\":\"g\",\"unit_unlock_version\":\"h\",\"small_masters_version\":\"i\"},"
                + "\"world_end_date\":\"2027-03-10 00:00:00\",\"is_world_end_date_visible\":true,\"reason_for_deletion\":null,\"maintenance_comment\":null,\"can_invite\":false}]}";

            var response = GetGameWorldResponse.Parse(json);

            Assert.Equal("Fenno", response.GameWorld[0].WorldName);
            Assert.Null(response.GameWorld[0].MaintenanceComment);
            // Both sides pass through JsonMapper.ToObject(...).ToJson(), so normalized output is
            // compared. The null fields must be written back and not dropped for the two to match.
            Assert.Equal(JsonMapper.ToObject(json).ToJson(), JsonMapper.ToObject(response.ToString()).ToJson());
        }
    }
}
