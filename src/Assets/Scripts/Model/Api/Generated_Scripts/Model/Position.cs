/*
 * Stores an X and Y pair and converts it to and from JSON text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson.Solleren;

namespace FennoRo.RPC {
/// <summary>
/// 描画マス
/// </summary>
public class Position
{
	public Position()
	{
	}

	public Position(
		int x, 
		int y)
	{
		X = x;
		Y = y;
	}

	public int X { get; set; }

	public int Y { get; set; }

	public override string ToString() {
		string[] array = new string[] {
			"\"x\":" + JsonExtensions.ToJson(X),
			"\"y\":" + JsonExtensions.ToJson(Y),
		};
		// For X 3 and Y 5 this joins "x":ToJson(3) and "y":ToJson(5) with a comma inside braces.
		return "{" + String.Join(",", array) + "}";
	}

	public static Position Parse(string json)
	{
		return JsonMapper.ToObject(json).Create((Position)null);
	}

	public static List<Position> ParseList(string json)
	{
		return JsonMapper.ToObject(json).Create((List<Position>)null);
	}
}
}
