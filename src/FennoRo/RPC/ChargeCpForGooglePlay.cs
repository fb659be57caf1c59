/*
 * Holds a UserPoint, a list of signed-data strings and a charge flag. ToString emits them as one
 * JSON object, and Parse rebuilds the type from JSON.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class ChargeCpForGooglePlayResponse {
		public ChargeCpForGooglePlayResponse() {
		}

		public UserPoint UserPoint { get; set; }
		public List<string> SignedData { get; set; }
		public bool IsCharge { get; set; }

		public override string ToString() {
			// signed_data has no null check, so ToString needs a non-null list. An empty list
			// renders as "signed_data":[].
			string[] strings = {
				$"\"user_point\":{(UserPoint).ToJson()}",
				$"\"signed_data\":[{string.Join(",", SignedData.Select(i => JsonExtensions.ToJson(i)).ToArray())}]",
				$"\"is_charge\":{IsCharge.ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static ChargeCpForGooglePlayResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static ChargeCpForGooglePlayResponse Parse(JsonData jsonData) {
			return jsonData.Create((ChargeCpForGooglePlayResponse)null);
		}

	}
}
