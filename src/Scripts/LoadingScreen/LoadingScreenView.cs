/*
 * Animates the loading screen's two characters and its tip text. AnimationStarted starts an
 * endless blink coroutine and shows a new tip. AnimationFinished deactivates the object, which
 * also stops that coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using FennoRo.Models;
using FennoRo.RPC;

public class LoadingScreenView : MonoBehaviour
{

	[SerializeField]
	private Sprite animBoy;
	[SerializeField]
	private Sprite animGirl;
    [SerializeField]
    private SpriteText tipsText;

    void AnimationStarted()
    {
        this.StartCoroutine(this.Blink());
        SetTips();
    }

    void AnimationFinished()
    {
        this.gameObject.SetActiveRecursively(false);
    }

    private void SetTips()
    {
        this.tipsText.Text = LoadingTips.Instance.GetLoadingTip;
    }
	
	private int blinkCount = 0;
	private IEnumerator Blink()
	{
		while(true)
		{
			PlayCharacterAnimation(animBoy, 0, UnityEngine.Random.Range(0,5));
			PlayCharacterAnimation(animGirl, 0, UnityEngine.Random.Range(0,5));
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Every half second each character rolls 0 to 4, since the int form of Random.Range excludes
	/// its maximum. A roll of 0 plays animation 0, and any other roll resets the count. The count
	/// is shared by both characters, so at most two blinks happen in a row: if both roll 0 on two
	/// ticks, the first tick plays both and the second plays neither.
	/// </summary>
	private void PlayCharacterAnimation(Sprite sprite, int index, int rand)
	{
		if(rand == 0)
		{
			if(blinkCount < 2)
			{
				sprite.PlayAnim(index);
				blinkCount++;
			}
		}
		else
		{
			blinkCount = 0;
		}
	}
    
}
