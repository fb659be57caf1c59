/*
 * Carries three enemy flags, counts for mail, reports and presents, and a reload time, and
 * converts them to and from JSON text. LoginUserInfo keeps one of these in Notification and passes
 * it to ToJson with no null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// お知らせ情報
/// </summary>
public class NewInfoNotification
{
	public NewInfoNotification()
	{
	}

	public NewInfoNotification(
		bool enemyMe, 
		bool enemyLeader, 
		bool enemyExecutive, 
		int mail, 
		int report, 
		int reloadTime, 
		int presents)
	{
		EnemyMe = enemyMe;
		EnemyLeader = enemyLeader;
		EnemyExecutive = enemyExecutive;
		Mail = mail;
		Report = report;
		ReloadTime = reloadTime;
		Presents = presents;
	}

	/// <summary>
	/// All seven members are non-nullable, so none is ever written as null. An empty-constructed
	/// instance passes false for each flag and 0 for each number to ToJson.
	/// </summary>
	public bool EnemyMe { get; set; }

	public bool EnemyLeader { get; set; }

	public bool EnemyExecutive { get; set; }

	public int Mail { get; set; }

	public int Report { get; set; }

	/// <summary>
	/// Written between report and presents, following property order.
	/// </summary>
	public int ReloadTime { get; set; }

	public int Presents { get; set; }

	public override string ToString() {
		string[] array = new string[] {
			"\"enemy_me\":" + JsonExtensions.ToJson(EnemyMe),
			"\"enemy_leader\":" + JsonExtensions.ToJson(EnemyLeader),
			"\"enemy_executive\":" + JsonExtensions.ToJson(EnemyExecutive),
			"\"mail\":" + JsonExtensions.ToJson(Mail),
			"\"report\":" + JsonExtensions.ToJson(Report),
			"\"reload_time\":" + JsonExtensions.ToJson(ReloadTime),
			"\"presents\":" + JsonExtensions.ToJson(Presents),
		};
		return "{" + String.Join(",", array) + "}";
	}

	public static NewInfoNotification Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((NewInfoNotification)null);
	}

	public static List<NewInfoNotification> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<NewInfoNotification>)null);
	}
}
}
