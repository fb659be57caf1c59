/*
 * Shows the user's current key quest, with its name and requirements, plus close, info and
 * optional navigation buttons. Awake caches the scene's "PanelManager" manager used for dismissal,
 * and Start wires the buttons. UpdateKeyQuestPanel fills the text and lays out the buttons. Info
 * dismisses the panel, stores the quest ID in GameModel.Current.URLQuestID and switches to the
 * "Quest" scene. Navigation switches to the quest's NavigateSceneName.
 */
using UnityEngine;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;

public class KeyQuestPanel : MonoBehaviour
{
    private const string CityPanelManagerName = "PanelManager";

    [SerializeField] private CommonPanelBackground background;
    [SerializeField] private UIButton infoButton;
    [SerializeField] private UIButton navigationButton;
    [SerializeField] private UIButton closeButton;
    [SerializeField] private SpriteText header;
    [SerializeField] private SpriteText requirementLabel;
    [SerializeField] private SpriteText requirement;

    private UIPanelManager _manager;

    void Start()
    {
        background.CloseButton.SetInputDelegate(OnCloseButton);
        closeButton.SetInputDelegate(OnCloseButton);
        infoButton.SetInputDelegate(OnInfoButton);
        navigationButton.SetInputDelegate(OnNavigateButton);

        closeButton.Text = TermDefinition.Instance.Close;
        infoButton.Text = TermDefinition.Instance.KeyQuestForMoreInfo;
    }

    void Awake()
    {
        GameObject manager = GameObject.Find(CityPanelManagerName);
        _manager = manager.GetComponent<UIPanelManager>();
    }

    public void UpdateKeyQuestPanel()
    {
        if (GameModel.Current.User.KeyQuest != null)
        {
            KeyQuest keyQuest = GameModel.Current.User.KeyQuest.KeyQuest;
            if (keyQuest != null)
            {
                header.Text = "[#24162A]" + keyQuest.QuestName;
                requirementLabel.Text = "[#24162A]" + TermDefinition.Instance.KeyQuestRequirements;
                requirement.Text = keyQuest.QuestConditions;
            }

            // With no target scene or the "City" target, the navigation button is hidden and the
            // other two buttons sit at x = -46 and 46. Otherwise all three buttons are spaced 88
            // units apart, at -88, 0 and 88.
            if (string.IsNullOrEmpty(GameModel.Current.User.KeyQuest.NavigateSceneName) ||
                GameModel.Current.User.KeyQuest.NavigateSceneName == "City")
            {
                closeButton.transform.localPosition = new Vector3(-46.0f, -59.0f, -0.01f);
                infoButton.transform.localPosition = new Vector3(46.0f, -59.0f, -0.01f);
                navigationButton.Hide(true);
            }
            else
            {
                navigationButton.Hide(false);

                closeButton.transform.localPosition = new Vector3(-88.0f, -59.0f, -0.01f);
                infoButton.transform.localPosition = new Vector3(0.0f, -59.0f, -0.01f);
                navigationButton.transform.localPosition = new Vector3(88.0f, -59.0f, -0.01f);

                // The footer turns the target scene name into the display name that is inserted
                // into the GoTo term's format string.
                Footer footer = GameObject.Find("Footer(Clone)").GetComponent<Footer>();
                string scenceName = footer.GetMoveSceneName(GameModel.Current.User.KeyQuest.NavigateSceneName);
                navigationButton.Text = string.Format(TermDefinition.Instance.GoTo, scenceName);
            }
        }
    }

    private void OnCloseButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            _manager.Dismiss();
        }
    }

    private void OnInfoButton(ref POINTER_INFO ptr)
    {
        // The tap is ignored when the user has no key quest, since its ID is needed below.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GameModel.Current.User.KeyQuest != null)
        {
            _manager.Dismiss();
            // The ID is stored before the scene change and kept as text; quest 12 becomes "12".
            GameModel.Current.URLQuestID = GameModel.Current.User.KeyQuest.QuestId.ToString();
            GameModel.Current.SceneChanger.Change("Quest");
        }
    }

    private void OnNavigateButton(ref POINTER_INFO ptr)
    {
        // Does nothing on an empty target, which is one of the cases where UpdateKeyQuestPanel
        // hides this button.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && string.IsNullOrEmpty(GameModel.Current.User.KeyQuest.NavigateSceneName) == false)
        {
            GameModel.Current.SceneChanger.Change(GameModel.Current.User.KeyQuest.NavigateSceneName);
        }
    }
}
