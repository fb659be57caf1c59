/*
 * Shows one dungeon in a list: its name and level, hunt rate and gauge, a lazily loaded image, a
 * campaign reward button and a countdown for a queued battle. SetData lays the card out and stores
 * _dungeon, which the queue handler and the countdown read later. Battle queue updates disable the
 * hunt button and restart the countdown. The countdown is a coroutine that refreshes the label
 * every second until the entry's reserve date. Taps open the DungeonController's hunt panel or
 * switch to the rewards scene.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.Infrastructure;
using FennoRo.RPC;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class DungeonItemView : GameEventDrivenBehavior
{

    [SerializeField]
    private SpriteText dungeonName;

    [SerializeField]
    private SpriteText huntRateLabel;

    [SerializeField]
    private SpriteText huntRate;

    [SerializeField]
    private UIProgressBar huntGauge;

    [SerializeField]
    private SimpleSprite dungeonImage;

    [SerializeField]
    private UIButton huntButton;

    [SerializeField]
    private UIButton rewardButton;

    [SerializeField]
    private SimpleSprite dungeonTypeIcon;

    [SerializeField]
    private GameObject loadingIconPrefab;

    [SerializeField]
    private SpriteText campaignMessage;

    [SerializeField]
    private exSpriteBorder background;

    [SerializeField]
    private GameObject remainingTime;


    private Material dungeonImageMaterial;

    private DungeonController controller;

    private GameObject loadingIcon;

    private Dungeon _dungeon;

    protected override void SubscribeModel(GameModel.ChildModels model)
    {
        model.Card.BattleQueue.Updated += OnBattleQueueUpdated;
    }

    protected override void UnsubscribeModel(GameModel.ChildModels model)
    {
        model.Card.BattleQueue.Updated -= OnBattleQueueUpdated;
    }

    private void Start()
    {
        // Finds the controller by scene object name, so an object named DungeonController must
        // exist when this view starts.
        controller = GameObject.Find("DungeonController").GetComponent<DungeonController>();
        huntButton.Text = TermDefinition.Instance.Hunt;

        huntButton.SetInputDelegate(OnButton);

        rewardButton.Text = TermDefinition.Instance.CompleteReward;

        rewardButton.SetInputDelegate(OnRewardButton);

        SetGame(GameModel.Current);
    }

    private void OnButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            controller.ShowHuntPanel(ptr.targetObj.Data as Dungeon);
        }
    }

    public void SetButtonEnable(bool state)
    {
        huntButton.controlIsEnabled = state;
    }

    void OnBattleQueueUpdated(QueueUpdateType type, IEnumerable<QueueBattle> items)
    {
        if (_dungeon == null) return;

        // Any non-empty update disables the hunt button, whether or not its entries belong to this
        // dungeon.
        if (items.Count() > 0)
        {
            SetButtonEnable(false);
        }

        foreach (var item in items)
        {
            if (IsHuntingByDungeonQueue(item))
            {
                // When an entry for this dungeon is removed or replaced, the label is shown again
                // and the countdown restarts. Other update types leave it alone.
                if (type == QueueUpdateType.Remove || type == QueueUpdateType.Replace)
                {
                    SetRemainingTime(item);
                }
            }
        }
    }

    private bool IsHuntingByDungeonQueue(QueueBattle item)
    {
        // An entry matches when its operation kind is 307 and its dungeon name appears inside this
        // dungeon's name, so a shorter queue name also matches a longer dungeon name.
        return item.OperationKindId == 307 && _dungeon.DungeonName.Contains(item.DungeonName);
    }

    public void SetData(Dungeon dungeon, int count)
    {
        _dungeon = dungeon;
        huntButton.data = dungeon;
        
        // Three or more items per row use the narrow layout, with background 156 and clip width
        // 150. Otherwise the layout uses 204 and 196. The remaining-time bar takes the clip width.
        var is3Col = count >= 3;
        var width = 150f;
        var ypos = dungeonImage.transform.localPosition.y;
       
        var remainingTime = this.remainingTime.GetComponent<SimpleSprite>();

        if (is3Col)
        {
            background.width = 156;
            width = 150;
            remainingTime.SetSize(150, 28);
        }
        else
        {
            background.width = 204;
            width = 196;
            remainingTime.SetSize(196, 28);
        }

        // Clips the image to a box of the chosen width and 132 high, centred on its local y. For
        // width 150 and y 0 the corners are (-75, 66), (75, 66) and (-75, -66).
        dungeonImage.ClippingRect = new Rect3D(new Vector3(-width / 2, 66 + ypos),
                                               new Vector3(+width / 2, 66 + ypos),
                                               new Vector3(-width / 2, -66 + ypos));
        huntRateLabel.Text = TermDefinition.Instance.HuntRate;

        huntRate.Text = dungeon.HuntRate + "%";

        huntGauge.Value = (float)(dungeon.HuntRate * 0.01);

        if (loadingIcon == null)
        {
            loadingIcon = Instantiate(loadingIconPrefab) as GameObject;
            loadingIcon.transform.parent = dungeonImage.transform;
            loadingIcon.transform.localPosition = new Vector3(0, 0, -1);
        }

        var sp = loadingIcon.GetComponent<PackedSprite>();
        sp.Hide(false);
        sp.PlayAnim(0);

        if (dungeonImageMaterial == null)
        {
            var t = new Material(Shader.Find("Mobile/Unlit (Supports Lightmap)"));
            dungeonImageMaterial = t;
        }

        // Pads the dungeon type to two digits, so type 7 gives "Dungeon_07".
        var tex_name = "Dungeon_" + dungeon.DungeonType.ToString("d2");
        GameModel.Current.AssetLoader.GetTexture(tex_name, tex =>
        {
            // Unity's overloaded null check is false once this component is destroyed, so the
            // image is only touched while the view exists. The spinner is stopped and hidden
            // either way.
            if (this != null)
            {
                dungeonImage.renderer.material = dungeonImageMaterial;
                dungeonImage.renderer.material.mainTexture = tex;
                dungeonImage.SetUVs(new Rect(0f, 0f, 1f, 1f));
            }

            sp.StopAnim();
            sp.Hide(true);
        });

        var uvDungeonTypeIcon = new Rect(.5f, 0f, .5f, 1f);
        var uvCampaignIcon = new Rect(0f, 0f, .5f, 1f);
        var campaignPosition = new Vector3(-38, 59, -2);
        var dungeonNamePosition = dungeonName.transform.localPosition;
        // A non-empty campaign date selects the campaign look. The name turns yellow and moves to
        // y 86, the icon takes the right half of the sheet, and the date appears as the message.
        // The reward button shows at x -38 in the narrow layout or at -62 in the wide one.
        if (!string.IsNullOrEmpty(dungeon.CampaignExpiredDate))
        {
            dungeonName.Text = "[#FDFF5F]" + dungeon.DungeonName + "Lv." + dungeon.DungeonLevel;
            dungeonTypeIcon.SetUVs(uvDungeonTypeIcon);
            SetDungeonTypeIconPosition(true);
            dungeonNamePosition.y = 86;
            campaignMessage.Text = dungeon.CampaignExpiredDate;
            rewardButton.Hide(false);
            var p = campaignPosition;
            if (!is3Col)
            {
                p.x = -62;
            }
            rewardButton.transform.localPosition = p;
        }
        else
        {
            dungeonName.Text = "[#FFFFFF]" + dungeon.DungeonName + "Lv." + dungeon.DungeonLevel;
            dungeonTypeIcon.SetUVs(uvCampaignIcon);
            SetDungeonTypeIconPosition(false);
            dungeonNamePosition.y = 92.2f;
            campaignMessage.Text = string.Empty;
            rewardButton.Hide(true);
        }
        
        dungeonName.transform.localPosition = dungeonNamePosition;

        // A queued battle under this dungeon's name disables hunting. SetRemainingTime then shows
        // the countdown, or hides the label when there is no entry.
        var queue = GameModel.Current.Dungeon.GetQueueByDungeonName(_dungeon.DungeonName);
        if (queue != null)
        {
            SetButtonEnable(false);
        }

        SetRemainingTime(queue);
    }

    private void SetRemainingTime(QueueBattle item)
    {
        if (item != null)
        {
            remainingTime.SetActiveRecursively(true);
            UpdateRemainingTime(item);
            RestartCountdown();
        }
        else
        {
            remainingTime.SetActiveRecursively(false);
        }
    }
    private void UpdateRemainingTime(QueueBattle item)
    {
        var text = remainingTime.GetComponentInChildren<SpriteText>();
        text.Text = TermDefinition.Instance.RemainingTime + " " + item.GetRemainingTimeString(GameModel.Current.Now);
    }

    private void RestartCountdown()
    {
        // Stopping by name first keeps at most one countdown per view. Unity can only stop a
        // coroutine by name if it was started by name, which is why both calls use the string.
        StopCoroutine("CountdownRemainingTime");
        StartCoroutine("CountdownRemainingTime");
    }

    IEnumerator CountdownRemainingTime()
    {
        // Looks the entry up again by dungeon name rather than using the one passed in. If none is
        // found, the coroutine ends and the label keeps its current text.
        var queueItem = GameModel.Current.Dungeon.GetQueueByDungeonName(_dungeon.DungeonName);
        if (queueItem == null) yield break;

        var wait = new WaitForSeconds(1.0f);
        while (GameModel.Current.Now < queueItem.GetReserveDate())
        {
            yield return wait;
            UpdateRemainingTime(queueItem);
        }
        remainingTime.SetActiveRecursively(false);
    }

    private void OnRewardButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.WebViewController.Close();
            // Closes any open web view and stores the dungeon id in the shared HtmlData before
            // switching scenes.
            GameModel.Current.HtmlData.DungeonIdForReward = _dungeon.DungeonId;
            GameModel.Current.SceneChanger.Change("DungeonRewards");
        }
    }

    private void SetDungeonTypeIconPosition(bool isCampaign) {
        var posY = isCampaign ? 84.8f : 91f;
        // Uses the rendered width of the name, so it must run after dungeonName.Text is set. A
        // name 100 wide puts the icon at x -52, at y 84.8 for a campaign or 91 otherwise.
        var offset = dungeonName.TotalWidth / 2f + 2;
        
        var pos = new Vector3(-offset, posY, -0.5f);
        dungeonTypeIcon.transform.localPosition = pos;
    }

}
