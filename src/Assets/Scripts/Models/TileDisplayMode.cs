/// <summary>
/// タイル詳細に表示する条件を指定する
/// </summary>
/// <remarks>
/// 別画面から遷移した時の用途を想定。
/// FormationのタブのON/OFFなど、UI側で簡単に判定できない場合に使用。
/// FormationからTileScopeSelectに遷移した時は、ter_villege常時表示のOFF、allianceをone_liner表示ON を指定し直す、など。
/// </remarks>
public enum TileDisplayMode
{
	/// <summary>
	/// タイルに村名・盟・城Lvを表示する（のデフォルト）
	/// </summary>
	SHOW_VILLAGE_NAME,

	/// <summary>
	/// タイルに盟名を表示する。
	/// </summary>
	SHOW_ALLIANCE_NAME,

	/// <summary>
	/// 空きタイルにタイル詳細（魔力など）を表示する。
	/// </summary>
	SHOW_EMPTY_TILE_DETAIL,
}
