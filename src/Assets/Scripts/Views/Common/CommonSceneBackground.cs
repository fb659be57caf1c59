/*
 * Fills in the scene title and subtitle from Constants.SceneTitleTable and places the subtitle
 * just after the title's rendered width.
 */
using System;
using FennoRo.Constant;
using FennoRo.Models;
using UnityEngine;

/// <summary>
/// シーン背景スクリプト
/// </summary>
public class CommonSceneBackground : MonoBehaviour {
    /// <summary>
    /// シーンタイトル
    /// </summary>
    [SerializeField]
    private string titleName;

    [SerializeField]
    private SpriteText title;

    [SerializeField]
    private SpriteText subTitle;

    private const float subTitleOffsetX = 5;

    private const float subTitleOffsetY = 3.6f;

    private void Start() {
        // An empty titleName falls back to the loaded level's name as the table key.
        SceneTitle sceneTitle = Constants.SceneTitleTable[this.titleName == String.Empty ? Application.loadedLevelName : titleName];
        this.title.Text = sceneTitle.Title;
        var subTitlePos = title.transform.localPosition;
        // For example, a title at x 10 that is 100 wide puts the subtitle at x 115, raised by 3.6.
        subTitlePos.x += this.title.TotalWidth + subTitleOffsetX;
        subTitlePos.y += subTitleOffsetY;
        this.subTitle.transform.localPosition = subTitlePos;
        this.subTitle.Text = sceneTitle.SubTitle;
    }
}
