/*
 * Pairs a card number with an optional highlight flag and converts the pair to and from JSON text
 * under the keys hightlight and card_number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// 召喚カードマスタ
/// </summary>
public class LotCardMaster
{
	public LotCardMaster()
	{
	}

	public LotCardMaster(
		bool? hightlight, 
		int cardNumber)
	{
		Hightlight = hightlight;
		CardNumber = cardNumber;
	}

	/// <summary>
	/// Nullable, so an unset value is written as "hightlight":null without a call to ToJson, while
	/// CardNumber is always passed to ToJson.
	/// </summary>
	public bool? Hightlight { get; set; }

	public int CardNumber { get; set; }

	public override string ToString() {
		string[] array = new string[] {
			"\"hightlight\":" + (Hightlight != null ? JsonExtensions.ToJson(Hightlight) : "null"),
			"\"card_number\":" + JsonExtensions.ToJson(CardNumber),
		};
		return "{" + String.Join(",", array) + "}";
	}

	public static LotCardMaster Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((LotCardMaster)null);
	}

	public static List<LotCardMaster> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<LotCardMaster>)null);
	}
}
}
