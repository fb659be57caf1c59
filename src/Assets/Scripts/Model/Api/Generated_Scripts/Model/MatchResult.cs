/*
 * Records one pairing of an own team member against an opponent team member, with a win flag, and
 * converts it to and from JSON text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// 武器合わせ勝敗
/// </summary>
public class MatchResult
{
	public MatchResult()
	{
	}

	public MatchResult(
		string ownTeamMember, 
		string opponentTeamMember, 
		bool isWin)
	{
		OwnTeamMember = ownTeamMember;
		OpponentTeamMember = opponentTeamMember;
		IsWin = isWin;
	}

	public string OwnTeamMember { get; set; }

	public string OpponentTeamMember { get; set; }

	/// <summary>
	/// A plain bool, so it always has a value: an empty-constructed result reports false. Both
	/// member strings go to ToJson with no null guard.
	/// </summary>
	public bool IsWin { get; set; }

	public override string ToString() {
		string[] array = new string[] {
			"\"own_team_member\":" + JsonExtensions.ToJson(OwnTeamMember),
			"\"opponent_team_member\":" + JsonExtensions.ToJson(OpponentTeamMember),
			"\"is_win\":" + JsonExtensions.ToJson(IsWin),
		};
		return "{" + String.Join(",", array) + "}";
	}

	public static MatchResult Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((MatchResult)null);
	}

	public static List<MatchResult> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<MatchResult>)null);
	}
}
}
