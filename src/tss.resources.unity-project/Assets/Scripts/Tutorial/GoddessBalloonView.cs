/*
 * Runs the goddess speech balloon as a coroutine-driven sequence. SetKeyQuest shows the user's
 * key-quest lines or an achievement message, and SetTutorial shows a single line. Each entry point
 * stops the running coroutine first, so two sequences never write the text at once. Deactivating
 * the object through Hide or TutorialBalloonAnimationFinished triggers OnDisable, which stops any
 * sequence still running.
 */
using System;
using System.Collections;
using UnityEngine;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;

public class GoddessBalloonView : EventDrivenBehavior
{
    [SerializeField] private SpriteText balloonText;

    // First, Complete인 KeyQuest
    public void SetKeyQuest()
    {
        StopAllCoroutines();
        StartCoroutine(UpdateKeyQuest());
    }

    IEnumerator UpdateKeyQuest()
    {
        int textIndex = 0;
        KeyQuest keyQuest = GameModel.Current.User.KeyQuest.KeyQuest;

        Animation anim = GetComponent<Animation>();

        if (keyQuest != null && keyQuest.BalloonText != null)
        {
            anim.Play("TutorialBalloonStart");

            // Complete
            if (GameModel.Current.User.KeyQuest.IsComplete == true)
            {
                // During the tutorial, a completed quest gets only the start animation, with no
                // message and no end animation.
                if (GameModel.Current.User.IsTutorial == false)
                {
                    balloonText.Text = TermDefinition.Instance.KeyQuestGoddessAchieveMessage;
                    yield return new WaitForSeconds(4.0f);
                    anim.Play("TutorialBalloonEnd");
                }
            }
            // First
            else
            {
                // Lines are shown in order, each for 1 s plus 0.2 s per character; a 10-character
                // line stays 3 s. After the last line the end animation plays.
                while (textIndex < keyQuest.BalloonText.Count)
                {
                    string text = keyQuest.BalloonText.ToArray()[textIndex].ToString();
                    balloonText.Text = text;
                    yield return new WaitForSeconds(1.0f + text.Length * 0.2f);
                    textIndex++;
                }
                anim.Play("TutorialBalloonEnd");
            }
        }
        else
        {
            // With no key quest or no balloon text, the balloon is switched off instead of
            // playing.
            gameObject.SetActiveRecursively(false);
            StopAllCoroutines();
        }
    }

    public void SetTutorial(string text)
    {
        StopAllCoroutines();
        StartCoroutine(UpdateTutorial(text));
    }

    IEnumerator UpdateTutorial(string text)
    {
        Animation anim = GetComponent<Animation>();
        anim.Play("TutorialBalloonStart");
        balloonText.Text = text;
        yield return new WaitForSeconds(1.0f + text.Length * 0.2f);
        anim.Play("TutorialBalloonEnd");
    }

    private void TutorialBalloonAnimationFinished()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
