/*
 * Shows a card's skill and ability details as one read-only panel. Awake builds three skill slots
 * and one ability slot as children, stacked top to bottom, and finds the scene's CardSkillView.
 * Each SetDetail call then fills every slot through that CardSkillView. Closing the panel
 * dismisses its UIPanel.
 */
using UnityEngine;
using System.Collections.Generic;

using FennoRo.Models;
using FennoRo.RPC;
using Solleren.IteratorTasks;

public class CardSkillDetailView : MonoBehaviour
{
	const int maxSkillLevel = 10;
	const int maxSkillCount = 3;
	/// <summary>
	/// Vertical spacing between skill slots: with a start y of 74.5 the slots sit at 74.5, 16.5 and
	/// -41.5, clear of the ability slot at -103.5.
	/// </summary>
	const int skillDetailOffsetY = 58;
	
	[SerializeField] CommonPanelBackground background;
	[SerializeField]GameObject skillDetailItemPrefab;
	[SerializeField]GameObject abilityDetailItemPrefab;
	readonly Vector3 skillDetailPosition = new Vector3(0, 74.5f, -0.2f);
	readonly Vector3 abilityDetailPosition = new Vector3(0, -103.5f, -0.2f);
	CardSkillView cardSkillView;
	CardMasterPair selectCardPair;
	/// <summary>
	/// Holds the three skill slots at indices 0 to 2 and the ability slot at index 3, in the order
	/// CreateComponents adds them.
	/// </summary>
	List<GameObject> skillObjectList;

	void Awake() {
		CreateComponents();
		// The view is found by scene path, so a CardDetailPanel with a SkillView child must exist
		// when this panel wakes.
		cardSkillView = GameObject.Find( "CardDetailPanel" ).transform.FindChild( "SkillView" ).GetComponent<CardSkillView>();

	}

	void Start() {
		background.Title = TermDefinition.Instance.SkillAndAbility;
		background.CloseButton.SetInputDelegate( OnCloseButton );
	}

	void CreateComponents() {
		skillObjectList = new List<GameObject>();
		for( int i = 0; i < maxSkillCount; i++ ) {
			GameObject skillItem = Instantiate( skillDetailItemPrefab ) as GameObject;
			skillItem.transform.parent = transform;
			Vector3 pos = skillDetailPosition;
			pos.y -= skillDetailOffsetY * i;
			skillItem.transform.localPosition = pos;
			skillObjectList.Add( skillItem );
		}

		GameObject abilityItem = Instantiate( abilityDetailItemPrefab ) as GameObject;
		abilityItem.transform.parent = transform;
		abilityItem.transform.localPosition = abilityDetailPosition;
		skillObjectList.Add( abilityItem );
	}

	/// <summary>
	/// Relies on Awake having filled skillObjectList; the final false flag is passed to SetData
	/// here, and the operate view passes true instead.
	/// </summary>
	public void SetDetail( CardMasterPair pair ) {
		selectCardPair = pair;
		for( int i = 0; i < maxSkillCount; i++ ) {
			cardSkillView.SetData( skillObjectList[i], i, pair, false );
		}

		// The ability slot follows the skill slots, so its index equals maxSkillCount.
		int abilityIndex = maxSkillCount;
		cardSkillView.SetAbilityData( skillObjectList[abilityIndex] );
	}

	void OnCloseButton( ref POINTER_INFO ptr ) {
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
			GetComponent<UIPanel>().Dismiss();
		}
	}
}
