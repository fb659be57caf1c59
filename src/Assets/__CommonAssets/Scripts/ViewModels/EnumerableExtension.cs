/*
 * Pairs the items of two sequences lazily through a selector and stops when either runs out; both
 * enumerators are disposed when the loop ends or enumeration stops early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

static class Enumerable
{
	public static IEnumerable<V> Zip<T, U, V>(this IEnumerable<T> list1, IEnumerable<U> list2, Func<T, U, V> selector)
	{
		IEnumerator<T> e1 = list1.GetEnumerator();
		IEnumerator<U> e2 = list2.GetEnumerator();
		using (e1)
		using (e2)
		{
			while (e1.MoveNext() && e2.MoveNext())
			{
				var x = e1.Current;
				var y = e2.Current;
				var z = selector(x, y);
				yield return z;
			}
		}
	}
}   
