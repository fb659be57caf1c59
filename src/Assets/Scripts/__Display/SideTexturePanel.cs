/*
 * Keeps this panel only on wide displays and puts it 10 units along z from the GUI camera,
 * parented to it, or else from the main camera on the Default layer without parenting.
 */
using UnityEngine;
using FennoRo.Models;

public class SideTexturePanel : MonoBehaviour
{
	private void Awake()
	{
		if (!GameModel.Current.isWideDisplay())
		{
			Destroy(gameObject);
			return;
		}

		GameObject parent = null;
		parent = GameObject.Find("GUICamera");

		gameObject.layer = LayerMask.NameToLayer("GUI");
		// Only direct children get the layer; deeper descendants keep theirs.
		foreach (Transform c in transform) {
			c.gameObject.layer = LayerMask.NameToLayer("GUI");
		}
		
		// GUIカメラが存在しない場合.
		if (parent == null)
		{
			parent = GameObject.Find("MainCamera");
			gameObject.layer = LayerMask.NameToLayer("Default");
			foreach (Transform c in transform) {
				c.gameObject.layer = LayerMask.NameToLayer("Default");
			}
		}
		else
		{
            transform.parent = parent.transform;
		}
		
		if (parent == null)
		{
			return;
		}
		
		Vector3 parentPos = parent.transform.position;
		transform.position = new Vector3(parentPos.x, parentPos.y, parentPos.z + 10.0f);
	}
}
