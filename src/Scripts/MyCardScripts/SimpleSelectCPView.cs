/*
 * Sets up a vendor row button. SetVenderData splits "id|label" into the button's data and text,
 * while SetCPItem labels it from a CpProductMaster and stores the ProductId as data.
 */
using System;
using UnityEngine;
using Solleren.IteratorTasks;
using FennoRo.Models;
using FennoRo.RPC;

public class SimpleSelectCPView : MonoBehaviour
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
		this.selectButton.data = mst.ProductId;
	}

	public void SetVenderData(string data)
	{
		Terms terms = TermDefinition.Instance;
		Debug.Log ("SimpleSelectCPView_SetVenderData_data:" + data);
		// For example, "12|Store A" sets data "12" and text "Store A". The input needs at least
		// two fields, and anything after a second '|' is dropped.
		string[] results = data.Split ('|');
		Debug.Log ("results[0]:" + results[0]);
		Debug.Log ("results[1]:" + results[1]);
		this.selectButton.data = results[0];
		Debug.Log ("selectButton.data:" + this.selectButton.data);

		this.selectButton.Text = results [1];
		Debug.Log ("selectButton.Text:" + this.selectButton.Text);
	}
}
