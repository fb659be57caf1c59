/*
 * Receives animation events by method name and passes each one to the panel view on the parent
 * object. The rank battle cut-in starts the versus animation, whose end starts the HP animation;
 * the win/lose end enables the next button and shows the message.
 */
using UnityEngine;

public class DuelAnimation : MonoBehaviour {

  /// <summary>
  /// DuelVersusAnimationのイベントを受信
  /// </summary>
  void DuelVersusAnimationEnd()
  {
    var view = transform.parent.GetComponent<DuelReportPanelView>();
    if (view != null)
    {
      view.StartHpAnimation();
    }
  }

  /// <summary>
  /// DuelRankBattleCutInのイベントを受信
  /// </summary>
  void DuelRankBattleCutInEnd()
  {
    var view = transform.parent.GetComponent<DuelReportPanelView>();
    if (view != null)
    {
      view.PlayVersusAnimation();
    }
  }

  /// <summary>
  /// DuelWinOrLoseAnimationのイベントを受信
  /// </summary>
  void DuelWinOrLoseAnimationEnd()
  {
    var view = transform.parent.GetComponent<WinLosePanelView>();
    if (view != null)
    {
      view.SetNextButtonState(true);
      view.ShowWinLoseMessage();
    }
  }
}
