/*
 * Shows a remaining-time string beside a time icon, which Start crops from the shared common-icon
 * sheet.
 */
using UnityEngine;

///
/// 残り時間
/// 
public class TimeSpanView : MonoBehaviour {

	#region member
	[SerializeField]
	SpriteText timeText;
	[SerializeField]
	SimpleSprite timeIcon;
	#endregion member

	// Use this for initialization
	void Start () {
		//アイコン画像切り取り
		timeIcon.SetUVs(FennoRo.Constant.CommonIconUVs.Time);
	}
	
	/// 残り時間
	public void SetData(string time) {
		timeText.Text = time;
	}
}
