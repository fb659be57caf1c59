/*
 * Fills and drives the panel shown when a key quest is achieved. Awake caches the scene's
 * "PanelManager" UIPanelManager, and Start wires the close and navigation buttons and sets their
 * labels. UpdateKeyQuestFinishedPanel copies the current key quest's name, rewards and message
 * into the text fields. Close taps dismiss through the cached manager. Navigation closes the
 * dialog and switches to the "Quest" scene.
 */
using UnityEngine;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;

public class KeyQuestFinishedPanel : MonoBehaviour
{
    private const string CityPanelManagerName = "PanelManager";

    [SerializeField] private CommonPanelBackground background;
    [SerializeField] private UIButton closeButton;
    [SerializeField] private UIButton navigationButton;
    [SerializeField] private SpriteText header;
    [SerializeField] private SpriteText message;
    [SerializeField] private SpriteText rewardLabel;
    [SerializeField] private SpriteText rewards;

    private UIPanelManager _manager;

    void Start()
    {
        background.CloseButton.SetInputDelegate(OnCloseButton);
        closeButton.SetInputDelegate(OnCloseButton);
        navigationButton.SetInputDelegate(OnNavigationButton);

        closeButton.Text = TermDefinition.Instance.Close;
        navigationButton.Text = TermDefinition.Instance.KeyQuestNavigButton;
    }


    /// <summary>
    /// Awake runs before Start, so the manager is cached before any button delegate is wired.
    /// </summary>
    void Awake()
    {
        GameObject manager = GameObject.Find(CityPanelManagerName);
        _manager = manager.GetComponent<UIPanelManager>();
    }

    public void UpdateKeyQuestFinishedPanel()
    {
        if (GameModel.Current.User.KeyQuest != null)
        {
            KeyQuest keyQuest = GameModel.Current.User.KeyQuest.KeyQuest;
            if (keyQuest != null)
            {
                header.Text = "[#24162A]" + keyQuest.QuestName + TermDefinition.Instance.KeyQuestAchievement;
                rewardLabel.Text = "[#24162A]" + TermDefinition.Instance.Reward;
                // The rewards text is cleared first so that repeated updates do not append to
                // earlier output.
                rewards.Text = string.Empty;
                if (keyQuest.QuestReward != null)
                {
                    // i counts the rewards already appended, so the two-space separator goes only
                    // between entries. Three rewards A, B and C give "A  B  C", with nothing
                    // trailing.
                    int i = 0;

                    foreach (var reward in keyQuest.QuestReward)
                    {
                        i++;
                        rewards.Text += reward.GetRewardTypesDescription() + (i < keyQuest.QuestReward.Count ? "  " : string.Empty);
                    }
                }
                message.Text = "[#24162A]" + TermDefinition.Instance.KeyQuestAchieveMessage;
            }
        }
    }

    private void OnCloseButton(ref POINTER_INFO ptr)
    {
        // Only a tap acts; other pointer events that reach the delegate are ignored.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            _manager.Dismiss();
        }
    }

    private void OnNavigationButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.CloseDialog();
            GameModel.Current.SceneChanger.Change("Quest");
        }
    }
}
