/*
 * Shows the result of one dungeon run: its name, a success badge, the hunt rate animated from its
 * before value to its after value, and the rewards. A completed dungeon also gets goal rewards and
 * a next-dungeon hint, and owned cards get growth rows. Show fills everything and arms the
 * animation, which Update advances each frame. Next and close taps fire onNext or onClose once and
 * then drop their subscribers. The detail button opens a growth panel that is created on first use
 * and reused after that.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.Infrastructure;
using System;
using System.Linq;
using System.Collections.Generic;

public class DungeonReportView : MonoBehaviour
{

    [SerializeField]
    private SpriteText titleText;

    [SerializeField]
    private UIButton closeButton;

    [SerializeField]
    private UIButton nextButton;

    [SerializeField]
    private UIButton detailButton;

    [SerializeField]
    private SpriteText dungeonName;

    [SerializeField]
    private SimpleSprite dungeonImage;

    [SerializeField]
    private SimpleSprite successImage;

    [SerializeField]
    private SimpleSprite dungeonTypeIcon;

    [SerializeField]
    private SpriteText huntRateLabel;

    [SerializeField]
    private SpriteText huntRate;

    [SerializeField]
    private UIProgressBar huntRateBar;

    [SerializeField]
    private SpriteText goalMessage;

    [SerializeField]
    private SpriteText goalLabel;

    [SerializeField]
    private SpriteText rewardLabel;

    [SerializeField]
    private SpriteText growLabel;

    [SerializeField]
    private SpriteText nextDungeonMessage;

    [SerializeField]
    private SimpleSprite nextDungeonImage;


    [SerializeField]
    private GameObject loadingIconPrefab;

    [SerializeField]
    private GameObject rewardItemPrefab;

    [SerializeField]
    private GameObject[] simpleGrowthList;


    private Material dungeonImageMaterial;

    private GameObject loadingIcon;

    private GameObject nextLoadingIcon;

    /// <summary>
    /// These fixed slot arrays cap the display at two goal rewards and four normal rewards, and
    /// further items are not shown.
    /// </summary>
    private GameObject[] goalRewardItems = new GameObject[2];

    private GameObject[] rewardItems = new GameObject[4];

    private DungeonReport currentReport;

    private float _delta;

    /// <summary>
    /// Starts true, so Update does nothing until Show arms the animation.
    /// </summary>
    private bool _isFinish = true;

    public event Action onNext;

    public event Action onClose;

    private GameObject growDetailObj;

    /// <summary>
    /// The hunt rate bar reaches its final value over this many frames.
    /// </summary>
    const int AnimationFrames = 60;

    /// <summary>
    /// Hunt rates are percentages, and dividing by this gives the bar value from 0 to 1.
    /// </summary>
    const float Hundred = 100f;

    private static readonly Rect DefaultIconUVs = new Rect(0.78125f, 0.75f, 0.0625f, 0.125f);

    private static readonly Rect CampaignIconUVs = new Rect(0.84375f, 0.75f, 0.0625f, 0.125f);

    private static readonly Rect goodSuccessImageUVs = new Rect(0.25f, 0f, 0.53125f, 0.5f);

    private static readonly Rect superSuccessImageUVs = new Rect(0.25f, 0.5f, 0.53125f, 0.5f);
   
    public void Show(DungeonReport report)
    {
        currentReport = report;
        
        dungeonName.Text = currentReport.DungeonName ?? string.Empty;

        if (dungeonImageMaterial == null)
        {
            var t = new Material(Shader.Find("Mobile/Unlit (Supports Lightmap)"));
            dungeonImageMaterial = t;
        }

        if (!string.IsNullOrEmpty(currentReport.DungeonCampaignExpiredDate))
        {
            dungeonTypeIcon.SetUVs(CampaignIconUVs);
        }
        else
        {
            dungeonTypeIcon.SetUVs(DefaultIconUVs);
        }
        
        // Places the icon from the name's rendered width, so this call has to come after
        // dungeonName.Text is set.
        SetDungeonTypeIconPosition();
        SetMessages(report.IsGoal);
        SetSuccessImage(report.SuccessType);

        if (report.IsGoal)
        {
            nextDungeonMessage.Text = report.NextDungeonMessage;

            // The next-dungeon image appears only when exactly one entry has a value. Zero entries
            // or several hide it.
            if (report.NextDungeonType.Count(e => e.HasValue) == 1)
            {
                nextDungeonImage.gameObject.SetActiveRecursively(true);
                SetNextDungeonImage(report.NextDungeonType.First(e => e.HasValue).Value);
            }
            else
            {
                nextDungeonImage.gameObject.SetActiveRecursively(false);
            }
            
            // With a goal, goal rewards start at y 87 and normal rewards at 52 to make room.
            // Without a goal, normal rewards start at 69.5.
            SetRewardItem(goalRewardItems, report.GoalReward, 87);
            SetRewardItem(rewardItems, report.Reward, 52);
        }
        else 
        {
            SetRewardItem(rewardItems, report.Reward, 69.5f);
        }

        SetDungeonImage(report.DungeonType);

        // Only growth entries for cards the player owns fill rows, and any extra rows are
        // deactivated.
        var growthList = report.CharacterGrow.Where(x => GameModel.Current.Card.Cards.Any(y => y.CardId == x.CardId));
        for (var i = 0; i < simpleGrowthList.Count(); i++)
        {
            if (i < growthList.Count())
            {
                simpleGrowthList[i].SetActiveRecursively(true);
                simpleGrowthList[i].GetComponent<DungeonSimpleGrowthView>().SetData(growthList.ElementAt(i));
            }
            else
            {
                simpleGrowthList[i].SetActiveRecursively(false);
            }
        }

        _isFinish = false;

        // Sets the per-frame step of the bar. Before 20 and after 50 give (30 / 100) / 60 = 0.005,
        // so the bar climbs from 0.2 to 0.5 in 60 frames.
        _delta = (float)((report.HuntRateAfter - report.HuntRateBefore) / Hundred) / AnimationFrames;

        huntRateBar.Value = (float)(report.HuntRateBefore / Hundred);
        huntRate.Text = (report.HuntRateBefore / Hundred).ToString("0%");

    }

    private void SetDungeonTypeIconPosition()
    {
        var pos = dungeonTypeIcon.transform.localPosition;
        pos.x = dungeonName.transform.localPosition.x - dungeonName.TotalWidth / 2f - 2;
        dungeonTypeIcon.transform.localPosition = pos;
    }

    private void SetSuccessImage(int type)
    {
        // Any value other than the three cases leaves the badge as it was.
        switch ((DungeonReport.SuccessTypeValue)type)
        {
            case DungeonReport.SuccessTypeValue.Normal:
                successImage.Hide(true);
                break;
            case DungeonReport.SuccessTypeValue.Good:
                successImage.SetUVs(goodSuccessImageUVs);
                successImage.Hide(false);
                break;
            case DungeonReport.SuccessTypeValue.Super:
                successImage.SetUVs(superSuccessImageUVs);
                successImage.Hide(false);
                break;
        }

    }

    public void Update()
    {
        if (!_isFinish)
        {
            huntRateBar.Value += _delta;

            // Snaps to the exact final value when the bar reaches or passes it, then stops. If
            // after is below before, the step is negative and the first frame already snaps.
            if (huntRateBar.Value * Hundred >= currentReport.HuntRateAfter)
            {
                huntRateBar.Value = (float)currentReport.HuntRateAfter / Hundred;
                _isFinish = true;
            }
            // The text follows the bar, so 0.35 shows as "35%".
            huntRate.Text = huntRateBar.Value.ToString("0%");
        }
    }

    private void SetMessages(bool isGoal)
    {
        titleText.Text = TermDefinition.Instance.DungeonReportTitle;

        // The next button reads Next while more reports are queued and Close on the last one.
        if (GameModel.Current.Dungeon.ReportQueue.Count > 1)
        {
            nextButton.Text = TermDefinition.Instance.Next;
        }
        else
        {
            nextButton.Text = TermDefinition.Instance.Close;
        }
        
        nextButton.SetInputDelegate(OnNextButton);

        closeButton.SetInputDelegate(OnCloseButton);

        detailButton.Text = TermDefinition.Instance.Detail;

        detailButton.SetInputDelegate(OnDetailButton);

        huntRateLabel.Text = TermDefinition.Instance.HuntRate;

        rewardLabel.Text = TermDefinition.Instance.HuntReward;

        growLabel.Text = TermDefinition.Instance.Growth;

        // Goal texts are set only for a completed dungeon, and otherwise those labels keep what
        // they held.
        if (isGoal)
        {
            goalMessage.Text  = TermDefinition.Instance.DungeonCompletedMessage;
            goalLabel.Text = TermDefinition.Instance.GoalReward;
        }
    }

    private void SetDungeonImage(int dungeonType)
    {
        CrippingDungeonImage(dungeonImage, 150, 132);

        if (loadingIcon == null)
        {
            loadingIcon = Instantiate(loadingIconPrefab) as GameObject;
            loadingIcon.transform.parent = dungeonImage.transform;
            loadingIcon.transform.localPosition = new Vector3(0, 0, -1);
        }

        var sp = loadingIcon.GetComponent<PackedSprite>();
        sp.Hide(false);
        sp.PlayAnim(0);

        var tex_name = "Dungeon_" + dungeonType.ToString("d2");
        // The callback assigns the material created in Show, so this load relies on Show having
        // run first. Unity's null check skips the image if this view was destroyed meanwhile, and
        // the spinner is stopped either way.
        GameModel.Current.AssetLoader.GetTexture(tex_name, tex =>
        {
            if (this != null)
            {                
                dungeonImage.renderer.material = dungeonImageMaterial;
                dungeonImage.renderer.material.mainTexture = tex; 
                dungeonImage.SetUVs(new Rect(0f, 0f, 1f, 1f));         
            }
            
            sp.StopAnim();
            sp.Hide(true);
        });
    }

    private void SetNextDungeonImage(int dungeonId)
    {
        // Makes a small 27.5 by 24 thumbnail. Its centre sits half its width plus 2 left of the
        // message's left edge, so its right edge lands 2 units before the message.
        CrippingDungeonImage(nextDungeonImage, 27.5f, 24);

        var pos = nextDungeonImage.transform.localPosition;
        pos.x = nextDungeonMessage.transform.localPosition.x - nextDungeonMessage.TotalWidth / 2f - 2 - (nextDungeonImage.width / 2f);
        nextDungeonImage.transform.localPosition = pos;

        if (nextLoadingIcon == null)
        {
            nextLoadingIcon = Instantiate(loadingIconPrefab) as GameObject;
            nextLoadingIcon.transform.parent = nextDungeonImage.transform;
            nextLoadingIcon.transform.localPosition = new Vector3(0, 0, -1);
        }

        var sp = nextLoadingIcon.GetComponent<PackedSprite>();
        sp.Hide(false);
        sp.PlayAnim(0);

        // Pads the number to two digits, so 7 gives "Dungeon_07".
        var tex_name = "Dungeon_" + dungeonId.ToString("d2");
        GameModel.Current.AssetLoader.GetTexture(tex_name, tex =>
        {
            if (this != null)
            {
                nextDungeonImage.renderer.material = dungeonImageMaterial;
                nextDungeonImage.renderer.material.mainTexture = tex;
                nextDungeonImage.SetUVs(new Rect(0f, 0f, 1f, 1f));
            }

            sp.StopAnim();
            sp.Hide(true);
        });
    }

    private void CrippingDungeonImage(SimpleSprite sprite, float width, float height)
    {
        // Builds the clip box from world position, centred on the sprite. For 150 by 132 at (10,
        // 0) the corners are (-65, 66), (85, 66) and (-65, -66).
        var px = sprite.transform.position.x;
        var py = sprite.transform.position.y;

        sprite.ClippingRect = new Rect3D(new Vector3(-(width / 2 - px), height / 2 + py),
                                         new Vector3(width / 2 + px, height / 2 + py),
                                         new Vector3(-(width / 2 - px), -height / 2 + py));
    }

    private void OnNextButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (onNext != null)
            {
                onNext();
                onNext = null;
            }
            
        }
    }

    private void OnCloseButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (onClose != null)
            {
                onClose();
                onClose = null;
            }
        }
    }

    private void OnDetailButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Unity's bool conversion treats a destroyed panel as missing, so the prefab is loaded
            // and instantiated again only then. Otherwise the same panel is reused.
            if (!growDetailObj)
            {
                var prefab = Resources.Load("Dungeon/Prefabs/GrowDetailPanel");
                growDetailObj = Instantiate(prefab) as GameObject;
            }

            var panel = growDetailObj.GetComponent<UIPanel>();
            var view = growDetailObj.GetComponent<DungeonGrowthDetailView>();

            
            panel.BringIn();
            // The detail view clears OnButton after it fires, so this handler dismisses the panel
            // once, and a new one is attached each time the panel opens.
            view.OnButton += () =>
            {
                panel.Dismiss();
            };

            // Passes the growth entries unfiltered, because the detail view itself drops entries
            // for cards the player doesn't own.
            view.Show(currentReport.CharacterGrow);

        }

    }

    private void SetRewardItem(GameObject[] rewards, IEnumerable<RewardItem> rewardItems, float y)
    {
        for (var i = 0; i < rewards.Count(); i++)
        {
            if (i < rewardItems.Count())
            {
                // Slots are instantiated under the Rewards child on first use, stacked 15 units
                // apart going down from y, for example 52, 37, 22 and 7. Later calls reuse and
                // reactivate them.
                if (rewards[i] == null)
                {
                    var obj = Instantiate(rewardItemPrefab) as GameObject;
                    rewards[i] = obj;
                    obj.transform.parent = transform.FindChild("Rewards").transform;
                    obj.transform.localPosition = new Vector3(-44, y - 15 * i, -0.1f);
                }
                rewards[i].SetActiveRecursively(true);
                rewards[i].GetComponent<DungeonRewardItem>().SetData(rewardItems.ElementAt(i));
            }
            else if(rewards[i] != null)
            {
                // Surplus slots that already exist are hidden, and slots never created stay null.
                rewards[i].SetActiveRecursively(false);
            }

        }

    }
}
