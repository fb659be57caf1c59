/*
 * Shows one card's name and its troop count, followed by the CardTroopCount term, in two text
 * fields; Reset blanks both.
 */
using UnityEngine;

public class CardTroopsColumn : MonoBehaviour {

	[SerializeField]
	private SpriteText	cardName;
	[SerializeField]
	private SpriteText	troops;

	// Use this for initialization
	void Start () {
	
	}

	public void SetData(string name, int troopsNum)
	{
		Debug.Log("Carddddd" + name);
		cardName.Text = name;
		troops.Text = troopsNum.ToString() + TermDefinition.Instance.CardTroopCount;
	}

	public void Reset()
	{
		cardName.Text = string.Empty;
		troops.Text = string.Empty;
	}
}
