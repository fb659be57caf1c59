/*
 * Lets a logged-in player switch worlds. Start lists only registered worlds as radio buttons,
 * scrolls to and shows the current world, and a tap on an item selects it. The start button calls
 * SwitchWorld on the selection; on success it saves IsLogin and LoginWorldId and goes to City, and
 * on failure it forces a change to Title.
 */
using System.Collections.Generic;
using System.Linq;
using Solleren.IteratorTasks;
using FennoRo.Models;
using FennoRo.RPC;
using UnityEngine;
using System;

public class WorldSwitchingController : MonoBehaviour
{
    [SerializeField] private CommonUIScrollList scrollList;
    [SerializeField] private GameObject wordItem;
    [SerializeField] private WorldDetailView detailView;
    [SerializeField] private UIButton startButton;
    [SerializeField] private UIButton titleButton;

    private List<GameWorld> _gameWorldList;
    private GameWorld _selectedWorld;


    void Start()
    {
        startButton.Text = TermDefinition.Instance.EnterToGame;
        // GoTo is a format string filled with the Title term.
        titleButton.Text = string.Format(TermDefinition.Instance.GoTo, TermDefinition.Instance.Title);
        startButton.SetInputDelegate(OnGameStart);
        titleButton.SetInputDelegate(OnGotoTitle);
        var gameWorlds = GameModel.Current.GameWorlds;
        if (gameWorlds != null)
        {
            _gameWorldList = gameWorlds.Where(x => x.RegistFlg).ToList();
            CreateWorldList(_gameWorldList);
            var nowWorld = GameModel.Current.World;
            // IndexOf returns -1 when the current world is not among the registered worlds.
            int index = _gameWorldList.IndexOf(nowWorld);
            scrollList.ScrollToItem(index, 0f);
            scrollList.snap = true;
            detailView.SetData(nowWorld);
            _selectedWorld = nowWorld;
        }
        else
        {
            // Without a world list, start is disabled and _selectedWorld stays null, so
            // OnGameStart ignores taps.
            startButton.controlIsEnabled = false;
        }
    }

    void CreateWorldList(List<GameWorld> worldList)
    {
        foreach (GameWorld world in worldList)
        {
            GameObject itemGameObject = Instantiate(wordItem) as GameObject;
            CommonListItemButton commonListItemButton = itemGameObject.GetComponent<CommonListItemButton>();
            commonListItemButton.Create(CommonListItemButton.ButtonType.Radio, new Vector2(163, 38));
            CommonUIRadioBtn commonUIRadioBtn = commonListItemButton.RadioButton;
            commonUIRadioBtn.Text = world.WorldName;
            // Stored on each radio button so that OnWorldListButton can read the world back from
            // the tapped object's Data.
            commonUIRadioBtn.data = world;
            commonUIRadioBtn.SetInputDelegate(OnWorldListButton);
            // Only the entry equal to the current world starts checked.
            commonUIRadioBtn.Value = (world == GameModel.Current.World) ? true : false;
            UIListItemContainer item = itemGameObject.GetComponent<UIListItemContainer>();
            scrollList.AddItem(item);
        }
    }

    void OnWorldListButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            _selectedWorld = ptr.targetObj.Data as GameWorld;

            detailView.SetData(_selectedWorld);
            // A world with MaintenanceComment set cannot be entered.
            startButton.controlIsEnabled = _selectedWorld.MaintenanceComment == null;
        }
    }

    void OnGameStart(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && _selectedWorld != null)
        {
            GameModel.Current.IndicatorController.BeginIndicator();

            GameModel game = GameModel.Current;

            game.SwitchWorld(_selectedWorld).OnComplete(
                t =>
                {
                    if (t.Error == null)
                    {
                        PlayerPrefs.SetString("IsLogin", "true");
                        PlayerPrefs.SetInt("LoginWorldId", GameModel.Current.World.WorldId);
                        PlayerPrefs.Save();

                        game.SceneChanger.Change("City");
                    }
                    else
                    {
                        game.SceneChanger.ForceChange("Title");
                    }
                }
                );
        }
    }

    void OnGotoTitle(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.SceneChanger.Change("Title");
        }
    }
}
