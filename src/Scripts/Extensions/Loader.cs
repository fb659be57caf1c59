using System;
using System.Collections;
using FennoRo.RPC;

namespace FennoRo.Models.Tasks
{
	/// <summary>
	/// モデルのデータを読み込む処理を定義したデリゲート
	/// </summary>
	/// <typeparam name="T">モデルのデータの型</typeparam>
	/// <param name="success">読み込みが成功した後のコールバック</param>
	/// <param name="fail">読み込みが失敗した際のコールバック</param>
	/// <returns>型のIEnumerator</returns>
	public delegate IEnumerator Loader<T>(Action<T> success, RpcoderErrorHandler fail);
}
