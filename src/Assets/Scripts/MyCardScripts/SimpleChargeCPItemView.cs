/*
 * Writes a product's price, CP and optional bonus text into a list-item container's label, using
 * the bonus format only when BonusPointMessage is non-empty.
 */
using UnityEngine;
using Solleren.IteratorTasks;
using FennoRo.Models;
using FennoRo.RPC;

public class SimpleChargeCPItemView : MonoBehaviour
{
	private UIListItemContainer itemContainer;

	[SerializeField]
	private SimpleSprite background = null;

	private void Awake()
	{
		// The container is looked up on the same object; SetCPItem relies on it being found.
		if (this.itemContainer == null) {
			this.itemContainer = this.GetComponent <UIListItemContainer>();
		}
	}

	public void SetBackgroundColor(Color color)
	{
		if (this.background != null) {
			this.background.SetColor(color);
		}
	}

	public void SetCPItem(CpProductMaster mst)
	{
		Terms terms = TermDefinition.Instance;
		if (string.IsNullOrEmpty(mst.BonusPointMessage))
		{
			this.itemContainer.Text = string.Format ("[#24162A]" + terms.MyCard_CPItem, mst.Price, mst.Cp);
			return;
		}

		this.itemContainer.Text = string.Format ("[#24162A]" + terms.MyCard_CPItemWithBonus, mst.Price, mst.Cp,
			mst.BonusPointMessage);
	}
}
