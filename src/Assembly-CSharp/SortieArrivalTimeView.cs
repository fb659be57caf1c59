/*
 * Shows the arrival time and required travel time of a sortie view model's current unit. The text
 * is rewritten every frame once SetData has supplied a model that has a current troop status.
 */
using FennoRo.ViewModels;
using UnityEngine;

using FennoRo.Constant;

public class SortieArrivalTimeView : MonoBehaviour
{
    [SerializeField]
    private SpriteText timeText;

	private SortieViewModel _viewModel;
	
	void Update ()
	{
		if (timeText != null && _viewModel != null && _viewModel.CurrentUnitTroopStatus != null)
		{
			timeText.Text = GetSortieConfirmationText();
		}
	}
	
	private string GetSortieConfirmationText()
	{
		if (_viewModel != null && _viewModel.CurrentUnitTroopStatus == null)
		{
			return string.Empty;
		}
		
		// Each line starts with the same colour tag, and the tag is also put in front of the whole
		// result.
		var arivalTime = string.Format("[#24162A]" + TermDefinition.Instance.ArrivalDispatchTime + ":{0}\n", _viewModel.GetArrivalTimeStringOfCurrentUnit());
		var requiredTime = string.Format("[#24162A]" + TermDefinition.Instance.RequiredTime + ": " + Constants.getTimeSpanString(_viewModel.GetArrivalRequiredTimeOfCurrentUnit()));
		
		return "[#24162A]" + arivalTime + requiredTime;
	}
	
	public void SetData(SortieViewModel viewModel)
	{
		_viewModel = viewModel;
	}
}
