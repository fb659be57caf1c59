/*
 * Holds a title and a subtitle, set once by the constructor and read-only outside it.
 */
namespace FennoRo.Constant
{
	/// <summary>シーンのタイトルとサブタイトル</summary>
	public class SceneTitle
	{
		public SceneTitle(string title, string subTitle)
		{
			Title = title;
			SubTitle = subTitle;
		}

		public string Title { get; private set; }

		public string SubTitle { get; private set; }
	}
}
