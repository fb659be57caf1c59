/*
 * Sets up a purchase row button. Its label shows price and CP, plus bonus text when present, and
 * its data field carries the string the list view sends on tap.
 */
using System;
using UnityEngine;
using Solleren.IteratorTasks;
using FennoRo.Models;
using FennoRo.RPC;

public class SimpleSelectPurchaseView : MonoBehaviour
{

	[SerializeField]
	private UIButton selectButton;
	public UIButton SelectButton
	{
		get { 
			return this.selectButton;
		}
	}

	private void Awake()
	{
	}

	public void SetCPItem(CpProductMaster mst)
	{

		Terms terms = TermDefinition.Instance;
		if (string.IsNullOrEmpty(mst.BonusPointMessage))
		{
			this.selectButton.Text = string.Format ("[#24162A]" + terms.MyCard_CPItem, mst.Price, mst.Cp);
		}
		else
		{
			this.selectButton.Text = string.Format ("[#24162A]" + terms.MyCard_CPItemWithBonus, mst.Price, mst.Cp, mst.BonusPointMessage);
		}

		// For example, ProductId "b100" and Price 150 give "b100|150", which the controller splits
		// back apart.
		string temp = mst.ProductId + "|" + mst.Price;
		this.selectButton.data = temp;
	}

	public void SetItemData(string data)
	{
		Terms terms = TermDefinition.Instance;

		string[] item = data.Split ('|');
		// Keeps fields 0 and 2 as data and uses field 1 as the label, so the input needs three
		// fields.
		string temp = item[0] + "|" + item[2];
		this.selectButton.data = temp;
		this.selectButton.Text = string.Format ("[#24162A]" + terms.MyCard_CPItem, item[1]);
	}
}
