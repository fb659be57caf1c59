/*
 * Decides when the scene starts whether to open the recommended-alliance dialog, and if so loads
 * the panel prefab under this object and brings it in. Start shows it only outside the tutorial,
 * and only when IsReopenRecommendedAllianceView is true or IsNotCheckRecommendedAlliance is false.
 * Show clears the reopen flag first, so one request to reopen causes exactly one automatic
 * showing.
 */
using UnityEngine;
using FennoRo;
using FennoRo.Models;

/// <summary>
/// 推奨クランダイアログの表示管理用コントローラ.
/// 未チェックの場合 または 強制表示フラグがたっている場合に表示する
/// </summary>
public class RecommendedAllianceController : MonoBehaviour {

	private UserModel _user;

	// Use this for initialization
	void Start() {
		_user = GameModel.Current.User;
		// The dialog's close button sets IsNotCheckRecommendedAlliance, which stops this automatic
		// showing unless a row's detail button has set the reopen flag.
		if (_user.IsReopenRecommendedAllianceView || !_user.IsNotCheckRecommendedAlliance) {
			if (!_user.IsTutorial) {
				Show();
			}
		}
	}

	/// <summary>
	/// 推奨クランダイアログを表示する
	/// </summary>
	public void Show() {
		if (_user.IsReopenRecommendedAllianceView) {
			_user.IsReopenRecommendedAllianceView = false;
		}

		// With a null or empty list nothing is created, but the reopen flag above is already
		// cleared.
		if (_user.RecommendedAllianceList != null && _user.RecommendedAllianceList.Count > 0) {
			//name
			var resourcePath = "City/Prefabs/RecommendedAlliancePanel";

			//prefabロード
			var prefab = Resources.Load(resourcePath);
			var obj = Instantiate(prefab) as GameObject;

			//割り当て
			obj.transform.parent = transform;

			//座標設定
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);

			//パネル表示
			var panel = obj.GetComponent<UIPanel>();
			panel.BringIn();
		}
	}

}
