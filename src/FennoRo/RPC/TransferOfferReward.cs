/*
 * Wraps one UserPoint, written under user_point. Parse(string) parses the text and passes the
 * JsonData to the overload that calls Create.
 */
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
	public class TransferOfferRewardResponse {
		public TransferOfferRewardResponse() {
		}

		public UserPoint UserPoint { get; set; }

		public override string ToString() {
			string[] strings = {
				$"\"user_point\":{(UserPoint).ToJson()}",
			};
			return "{" + string.Join(",", strings) + "}";
		}

		public static TransferOfferRewardResponse Parse(string json) {
			return Parse(JsonMapper.ToObject(json));
		}

		public static TransferOfferRewardResponse Parse(JsonData jsonData) {
			// The typed null fixes which type Create is asked to build.
			return jsonData.Create((TransferOfferRewardResponse)null);
		}

	}
}
