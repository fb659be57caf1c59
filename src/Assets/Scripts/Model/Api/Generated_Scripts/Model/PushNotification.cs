/*
 * Pairs a numeric id and a name with a notify flag and converts the entry to and from JSON.
 * ParseList returns a whole list of entries from one text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// プッシュ通知設定
/// </summary>
public class PushNotification
{
	public PushNotification()
	{
	}

	public PushNotification(
		int id, 
		string name, 
		bool notify)
	{
		Id = id;
		Name = name;
		Notify = notify;
	}

	public int Id { get; set; }

	public string Name { get; set; }

	/// <summary>
	/// Non-nullable, so an empty-constructed entry is written through ToJson(false). Name has no
	/// null guard.
	/// </summary>
	public bool Notify { get; set; }

	public override string ToString() {
		string[] array = new string[] {
			"\"id\":" + JsonExtensions.ToJson(Id),
			"\"name\":" + JsonExtensions.ToJson(Name),
			"\"notify\":" + JsonExtensions.ToJson(Notify),
		};
		return "{" + String.Join(",", array) + "}";
	}

	public static PushNotification Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((PushNotification)null);
	}

	public static List<PushNotification> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<PushNotification>)null);
	}
}
}
