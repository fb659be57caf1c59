/*
 * Shows or hides a map-tile detail button according to a serialized list of detail view states in
 * which it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class MapTileDetailButton : MonoBehaviour 
{
	[SerializeField]
	private CommonUIButton 		_button = null;
	public CommonUIButton Button { get { return _button; } }
	[SerializeField]
	private bool isEnableAlways = false;
	public bool IsEnableAlways { get { return isEnableAlways; } }

	[SerializeField]
	private List<MapDetailViewState> buttonEnableStateList = new List< MapDetailViewState >();

	/// <summary>
	/// Looks for a CommonUIButton on this object first, then on its children, but only if no button
	/// was assigned.
	/// </summary>
	private void State()
	{
		if( _button == null )
		{
			_button = GetComponent<CommonUIButton>();
			if( _button == null ) { _button = gameObject.GetComponentInChildren<CommonUIButton>(); }
		}
	}

	public void Initialize()
	{
		if( _button != null )
		{
			_button.Hide( true );
		}
	}

	/// <summary>
	/// FirstOrDefault yields the enum default when state is missing, so an unlisted state still
	/// returns true when it equals that default.
	/// </summary>
	public bool CheckDisplay(MapDetailViewState state)
	{
		return ( buttonEnableStateList.FirstOrDefault( x => x == state ) == state );
	}

	public void Display( MapDetailViewState state )
	{
		if( _button == null ) { Debug.Log( this.name + "<UIButton> is null" ); return; }

		// The button shows when state is listed and is not None.
		if( buttonEnableStateList.FirstOrDefault( x => x == state ) != MapDetailViewState.None )
		{
			_button.Hide( false );
		}
		else
		{
			_button.Hide( true );
		}
	}

}
