/*
 * Classifies pointer events on card thumbnails and is shared through a single instance. The first
 * event after Clear returns START and records the card under the pointer. Later events become
 * RELEASE, TAP, or DRAG once the pointer has moved more than dragThreshold.
 */
using UnityEngine;

public class CardInput
{
	private const float dragThreshold = 10.0f;
	public enum CARD_INPUT
	{
		START = 0,
		NO_CHANGE,
		RELEASE,
		TAP,
		DRAG,
	}
	int? dragCardId = null;

	private CardInput(int dragThreshold)
	{
		Clear();
	}

	private static CardInput instance = null;
	/// <summary>
	/// The first call creates the instance; later calls return it whatever argument they pass.
	/// </summary>
	public static CardInput Instance(int dragThreshold)
	{
		if(instance == null)
			instance = new CardInput(dragThreshold);
		return instance;
	}

    public CARD_INPUT OnCardInput(ref POINTER_INFO ptr)
    {

		CARD_INPUT cardInput = CARD_INPUT.NO_CHANGE;
		bool isDrag = false;
		// Example: a move of 12 units in x exceeds 10 and counts as a drag, while 8 in x and 9 in
		// y does not.
		Vector3 diffDist = ptr.origPos - ptr.devicePos;
		if(Mathf.Abs(diffDist.x) > dragThreshold || Mathf.Abs(diffDist.y) > dragThreshold)
		{
			isDrag = true;
		}
		// dragCardId stays set until Clear, so only the first event after Clear returns START.
		if(dragCardId == null)
		{
			cardInput = CARD_INPUT.START;
			 GameObject card = ptr.targetObj.gameObject.transform.parent.gameObject;
            var view = card.GetComponent<CardThumbnailView>();
            dragCardId = view.CardId;
		}
		else
		{

	        switch (ptr.evt)
	        {
	            case POINTER_INFO.INPUT_EVENT.RELEASE:
					cardInput = CARD_INPUT.RELEASE;
	                break;

	            case POINTER_INFO.INPUT_EVENT.DRAG:
					if(isDrag)
	                	cardInput = CARD_INPUT.DRAG;
	                break;

	            case POINTER_INFO.INPUT_EVENT.TAP:
	                 cardInput = CARD_INPUT.TAP;
	                break;

	            default:
	                break;
	        }
		}
		return cardInput;
    }

	public void Clear()
	{
		dragCardId = null;
	}
}
