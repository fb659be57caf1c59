/*
 * Splits a sequence into lists of at most blockSize items and reads the source only once. Each
 * block is copied into a List before the next one is requested, because every block pulls from the
 * one enumerator kept in _e.
 */
using System.Collections;
using System.Collections.Generic;

namespace FennoRo.Models
{
	public class Separator<T> : IEnumerable<IEnumerable<T>>
	{
		private IEnumerable<T> _source;
		private IEnumerator<T> _e;
		private int _blockSize;
		private bool _hasNext;

		public Separator(IEnumerable<T> source, int blockSize)
		{
			_source = source;
			_blockSize = blockSize;
		}

		#region IEnumerable メンバー

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		IEnumerable<T> GetBlock()
		{
			int count = 0;
			// _hasNext keeps the result of the last MoveNext. If the source ends exactly on a
			// block boundary, the outer loop runs once more and yields an empty list, and an empty
			// source yields one empty list.
			while (count < _blockSize && (_hasNext = _e.MoveNext()))
			{
				yield return _e.Current;
				count++;
			}
			yield break;
		}

		#region IEnumerable<IEnumerable<T>> メンバー

		public IEnumerator<IEnumerable<T>> GetEnumerator()
		{
			_e = _source.GetEnumerator();
			using (_e)
			{
				_hasNext = true;
				while (_hasNext)
				{
					yield return new List<T>(GetBlock());
				}
			}
		}

		#endregion
	}
}
