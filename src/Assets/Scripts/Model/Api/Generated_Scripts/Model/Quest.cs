/*
 * Describes a quest by id and completion flag, with an optional asset, navigation scene name and
 * nested KeyQuest, and converts it to and from JSON text. LoginUserInfo holds two of these, in its
 * Quest and KeyQuest properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// クエスト受領済み
/// </summary>
public class Quest
{
	public Quest()
	{
	}

	public Quest(
		int questId, 
		bool isComplete, 
		string asset, 
		string navigateSceneName, 
		KeyQuest keyQuest)
	{
		QuestId = questId;
		IsComplete = isComplete;
		Asset = asset;
		NavigateSceneName = navigateSceneName;
		KeyQuest = keyQuest;
	}

	public int QuestId { get; set; }

	public bool IsComplete { get; set; }

	public string Asset { get; set; }

	public string NavigateSceneName { get; set; }

	/// <summary>
	/// Has type KeyQuest, whereas LoginUserInfo.KeyQuest has type Quest. ToString writes null here
	/// when unset, as it does for Asset and NavigateSceneName.
	/// </summary>
	public KeyQuest KeyQuest { get; set; }

	public override string ToString() {
		string[] array = new string[] {
			"\"quest_id\":" + JsonExtensions.ToJson(QuestId),
			"\"is_complete\":" + JsonExtensions.ToJson(IsComplete),
			"\"asset\":" + (Asset != null ? JsonExtensions.ToJson(Asset) : "null"),
			"\"navigate_scene_name\":" + (NavigateSceneName != null ? JsonExtensions.ToJson(NavigateSceneName) : "null"),
			"\"key_quest\":" + (KeyQuest != null ? JsonExtensions.ToJson(KeyQuest) : "null"),
		};
		return "{" + String.Join(",", array) + "}";
	}

	public static Quest Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((Quest)null);
	}

	public static List<Quest> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<Quest>)null);
	}
}
}
