/*
 * Holds one message with an id, an optional author id, a title, a date string and text and HTML
 * bodies, and converts it to and from JSON text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// メッセージ
/// </summary>
public class OneLineMessage
{
	public OneLineMessage()
	{
	}

	public OneLineMessage(
		int messageId, 
		int? authorId, 
		string title, 
		string date, 
		string bodyText, 
		string bodyHtml)
	{
		MessageId = messageId;
		AuthorId = authorId;
		Title = title;
		Date = date;
		BodyText = bodyText;
		BodyHtml = bodyHtml;
	}

	public int MessageId { get; set; }

	/// <summary>
	/// AuthorId and BodyHtml are the only members written as null when absent. Title, Date and
	/// BodyText go to ToJson even when they are null.
	/// </summary>
	public int? AuthorId { get; set; }

	public string Title { get; set; }

	/// <summary>
	/// Kept as a string and never parsed here, so its format is whatever the JSON carried.
	/// </summary>
	public string Date { get; set; }

	public string BodyText { get; set; }

	public string BodyHtml { get; set; }

	public override string ToString() {
		string[] array = new string[] {
			"\"message_id\":" + JsonExtensions.ToJson(MessageId),
			"\"author_id\":" + (AuthorId != null ? JsonExtensions.ToJson(AuthorId) : "null"),
			"\"title\":" + JsonExtensions.ToJson(Title),
			"\"date\":" + JsonExtensions.ToJson(Date),
			"\"body_text\":" + JsonExtensions.ToJson(BodyText),
			"\"body_html\":" + (BodyHtml != null ? JsonExtensions.ToJson(BodyHtml) : "null"),
		};
		return "{" + String.Join(",", array) + "}";
	}

	public static OneLineMessage Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((OneLineMessage)null);
	}

	public static List<OneLineMessage> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<OneLineMessage>)null);
	}
}
}
