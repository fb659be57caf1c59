/*
 * A stack kept in a List with the top at index 0, so Push, Pop and Top all work on the front.
 * Unlike a plain stack it can remove any element, and it implements ICollection<T>, whose Add
 * appends at the bottom.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FennoRo.Collections
{
  /// <summary>
  /// 配列を利用したStackクラスです。
  /// Stackに持っているのと違い、特定要素の除去が可能です。
  /// </summary>
  internal class RemovableStack<T> : IEnumerable, ICollection<T>
  {
    /// <summary>
    /// 要素を格納しているリスト.
    /// </summary>
    private List<T> buffer;

    #region 構築
    /// <summary>
    /// コンストラクタです。
    /// 初期化を行います。
    /// </summary>
    public RemovableStack()
    {
      // 初期化
      this.buffer = new List<T>();
    }

    /// <summary>
    /// コンストラクタです。
    /// 初期化を行います。
    /// </summary>
    /// <param name="capacity">配列の初期化サイズ</param>
    public RemovableStack(int capacity)
    {
      // 初期化
      this.buffer = new List<T>(capacity);
    }

    // 列挙用を実装
    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
      // Enumeration runs from the top of the stack down to the bottom.
      return this.buffer.GetEnumerator();
    }

    bool ICollection<T>.Remove(T item)
    {
      return this.buffer.Remove(item);
    }
    #endregion

    #region パブリックメソッド

    /// <summary>
    /// 要素を押し込みます
    /// </summary>
    /// <param name="elem">入力したい要素</param>
    public void Push(T elem)
    {
      // Inserting at index 0 shifts every existing element, so each push costs time in proportion
      // to Count.
      this.buffer.Insert(0, elem);
    }

    /// <summary>
    /// スタックの先頭要素を取得し、スタックから除去する
    /// </summary>
    /// <returns>スタックの先頭要素</returns>
    public T Pop()
    {
      // On an empty stack the List indexer throws ArgumentOutOfRangeException.
      T elem = this.buffer[0];
      this.buffer.RemoveAt(0);
      return elem;
    }

    /// <summary>
    /// 要素を指定してスタックから除去する。
    /// </summary>
    /// <param name="elem">除去したい要素</param>
    public void Remove(T elem)
    {
      // Removes only the first match, which is the one nearest the top.
      this.buffer.Remove(elem);
    }

    #endregion

    #region プロパティ

    /// <summary>
    /// 先頭要素を参照します
    /// </summary>
    public T Top
    {
      get { return this.buffer[0]; }
    }

    /// <summary>
    /// スタック内の総要素数
    /// </summary>
    public int Count
    {
      get { return this.buffer.Count; }
    }

    #endregion

    public IEnumerator<T> GetEnumerator()
    {
      return this.buffer.GetEnumerator();
    }

    public void CopyTo(T[] array, int index)
    {
      this.buffer.CopyTo(array, index);
    }

    /// <summary>
    /// Appends at the end of the list, which is the bottom of the stack, so an added item is popped
    /// after everything pushed.
    /// </summary>
    public void Add(T item)
    {
      buffer.Add(item);
    }

    public void Clear()
    {
      buffer.Clear();
    }

    public bool Contains(T item)
    {
      return buffer.Contains(item);
    }

    public bool IsReadOnly
    {
      get { return false; }
    }

  }
}
