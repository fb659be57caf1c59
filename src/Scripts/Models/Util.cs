/*
 * Supplies a coroutine that ends at its first step, yielding nothing.
 */
using System.Collections;

namespace FennoRo.Models
{
	public static class Util
	{
		/// <summary>何もしないコルーチン</summary>
		public static IEnumerator EmptyRoutine()
		{
			yield break;
		}
	}
}
