/// <summary>
/// No explicit values, so RegistUser is 0 and member order fixes the numbers.
/// </summary>
public enum KpiAction
{
	RegistUser,		// 新規登録
	Installed,		// インストール済
	CompleteTutorial, // チュートリアル完了
}
