/*
 * Shows how many units are hunting against the maximum. The count is white while below the maximum
 * and red once it reaches or passes it. In MobageMode the title is moved to x -200. SetData
 * ignores its message argument.
 */
using UnityEngine;
using FennoRo.ViewModels;
using FennoRo.Models;

public class DungeonView : MonoBehaviour {

	[SerializeField] SpriteText unitCountText;
    [SerializeField] SpriteText titleText;
	// Use this for initialization
	void Start () {
        if (GameModel.Current.MobageMode) {
            Vector3 v = titleText.transform.position;
            titleText.transform.position = new Vector3(-200, v.y, v.z);
        }
	}

	public void SetData(string message, int huntingUnitNum, int huntingUnitMaxNum) {
		SetHuntUnitNum (huntingUnitNum, huntingUnitMaxNum);
	}
	
	public void SetHuntUnitNum(int huntingUnitNum, int huntingUnitMaxNum) {
		// Example: 2 of 3 is white and 3 of 3 is red.
		string redcolor = huntingUnitNum < huntingUnitMaxNum ? "[#FFFFFF]" : "[#FF3C3C]";
		unitCountText.Text = TermDefinition.Instance.HuntingUnitCountLabel + redcolor + huntingUnitNum + "/" + huntingUnitMaxNum;
	}
}
