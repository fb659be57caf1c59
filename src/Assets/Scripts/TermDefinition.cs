/*
 * Loads the Terms table from the RowData text asset on the first Awake and exposes it statically;
 * later instances keep the first table.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo;

public class TermDefinition : MonoBehaviour
{
	private static Terms instance = null;
	public static Terms Instance {
		get {
			return instance;
		}
	}

	[SerializeField]
	public TextAsset RowData;

	void Awake()
	{
		if(instance == null) {
			instance = new Terms();
			instance.Load(RowData.text);
		}
	}
}
