/*
 * Lazily yields a passer-by's path. It starts 40 units past one side edge, makes one or two stops
 * spread evenly across the width, and ends 40 past the opposite edge, each point at a random
 * height within ±160.
 */
using System;
using System.Collections.Generic;
using FennoRo.Models;

/// <summary>
/// 街を歩く通行人の経路。画面の片側から入り、街の中を寄り道して反対側へ抜ける。
/// 拡張済みの街は歩く範囲が広い。
/// </summary>
public static class CityPasserByAnimation
{
    const double NormalHalfWidth = 240;
    const double ExtendedHalfWidth = 320;
    const double HalfHeight = 160;

    public static IEnumerable<Vector> GetPath(Random rnd, bool extensionFlg)
    {
        var halfWidth = extensionFlg ? ExtendedHalfWidth : NormalHalfWidth;
        var side = rnd.Next(2) == 0 ? -1 : 1;

        yield return new Vector(side * (halfWidth + 40), RandomY(rnd));
        var stops = rnd.Next(1, 3);
        for (var i = 1; i <= stops; i++)
        {
            // With halfWidth 240, side 1 and two stops, x is 240·(1−2/3)=80, then 240·(1−4/3)=−80.
            // A single stop gives 0.
            var x = side * halfWidth * (1 - 2.0 * i / (stops + 1));
            yield return new Vector(x, RandomY(rnd));
        }
        yield return new Vector(-side * (halfWidth + 40), RandomY(rnd));
    }

    static double RandomY(Random rnd)
    {
        return (rnd.NextDouble() * 2 - 1) * HalfHeight;
    }
}
