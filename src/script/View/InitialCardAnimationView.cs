/*
 * Plays the fade-in and fade-out animations of an initial card and runs a stored callback when
 * AnimationFinished is invoked. The fade-out disables the child button until the object is enabled
 * again.
 */
using UnityEngine;
using System;

public class InitialCardAnimationView : MonoBehaviour
{
	private const string FadeOutAnimationName = "FadeOutInitialCard";

	private const string FadeInAnimationName = "FadeInInitialCard";

	//アニメーションが終わった時に実行する処理
	private Action _completed;

	void OnEnable()
	{
		//初期カード取得のアニメーションはFadein->Fadeoutするからボタンのタップを二重に発生させない為に一度だけ処理をさせる
		var button = this.GetComponentInChildren<UIButton>();
		button.enabled = true;
	}

	/// <summary>
	/// 初期カードをFadeOutさせる処理
	/// </summary>
	/// <param name="func">アニメーションが完了した時に実行したい処理</param>
	public void PlayFadeOutCard(Action func)
	{
		var button = GetComponentInChildren<UIButton>();
		if (button != null)
		{
			// With the button disabled, a second tap cannot start another fade-out while this one
			// plays; OnEnable turns the button back on.
			button.enabled = false;
		}

		var anim = GetComponent<Animation>();
		anim.Play(FadeOutAnimationName);
		this._completed = func;
	}

	/// <summary>
	/// 初期カードをFadeInさせる処理
	/// </summary>
	public void PlayFadeInCard()
	{
		var anim = GetComponent<Animation>();
		anim.Play(FadeInAnimationName);
	}

	/// <summary>
	/// カードのマテリアルを透過させる
	/// </summary>
	/// <param name="alpha">透過させる値</param>
	public void SetMaterialAlpha(float alpha)
	{
		// Only the alpha varies; the tint's color channels stay at 0.5.
		this.GetComponentInChildren<SimpleSprite>().renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, alpha));
	}

	/// <summary>
	/// アニメーションが終わった時に呼ばれるので該当する処理を行う
	/// </summary>
	private void AnimationFinished()
	{
		if (this._completed != null)
		{
			this._completed();
		}
	}
}
