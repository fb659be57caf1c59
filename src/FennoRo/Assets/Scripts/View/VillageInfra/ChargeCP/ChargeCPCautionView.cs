/*
 * Shows the unsupported-model caution panel. Awake finds the scene object named ChargeCPController
 * and keeps its controller, and Start fills the title and message from TermDefinition and wires
 * the close button to the controller's hide handler.
 */
using UnityEngine;
using FennoRo.Constant;

public class ChargeCPCautionView : MonoBehaviour {
	
	[SerializeField] private CommonPanelBackground background;
	[SerializeField] private SpriteText caution;

	private ChargeCPController controller;
	
	void Awake(){
		controller = GameObject.Find("ChargeCPController").GetComponent<ChargeCPController>();
	}
	
	void Start(){
	    background.Title = TermDefinition.Instance.NonSupportModelsNotification;
	    caution.Text = TermDefinition.Instance.NonSupportModelsNotificationMessage;
	    
	    background.CloseButton.SetInputDelegate(controller.HideCautionPanelButton);
	}
}
