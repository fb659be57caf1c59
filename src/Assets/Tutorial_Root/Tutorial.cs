/*
 * Describes one tutorial step: its quest, step name, display type, layer, Duplicate flag, optional
 * balloon size and message text. Every property except Text has a private setter. Both
 * constructors route through Init, and the four-argument one sets Duplicate false with no size or
 * text.
 */
namespace FennoRo.ViewModels {
	/// <summary>
	///		チュートリアル情報 
	/// </summary>
	public class Tutorial
	{
		#region Public Parameters

		public QuestID QuestID { get; private set; }
		public TutorialName Name { get; private set; }
		public TutorialType Type { get; private set; }
		public TutorialLayerName Layer { get; private set; }
		/// <summary>
		/// trueだと常築表示のFollowScript、falseだと発動時のみ再生のFollowScript
		/// </summary>
		public bool Duplicate { get; private set; }
		/// <summary>
		/// balloon用
		/// </summary>
		public UnityEngine.Vector2? Size { get; private set; }
		public string _text = null;
		public string Text { get; set; }

		#endregion	// Public Parameters


		#region Initializer

		public Tutorial (QuestID questID, TutorialName tutorialName, TutorialType type, TutorialLayerName layer) {
			Init(questID, tutorialName, type, layer, false, null, null);
		}

		public Tutorial (QuestID questID, TutorialName tutorialName, TutorialType type, TutorialLayerName layer, bool duplicate, UnityEngine.Vector2? size, string text) {
			Init(questID, tutorialName, type, layer, duplicate, size, text);
		}

		#endregion	// Initializer
		

		#region Private Methods

		private void Init(QuestID questID, TutorialName tutorialName, TutorialType type, TutorialLayerName layer, bool duplicate, UnityEngine.Vector2? size, string format) {
			this.QuestID = questID;
			Name = tutorialName;
			Type = type;
			Layer = layer;
			Duplicate = duplicate;
			Size = size;
			Text = format;
		}

		#endregion	// Private Methods


		#region Public Methods

		/// <summary>
		///	クローンを返す。
		/// </summary>
		public Tutorial Clone () {
			// Copies through the full constructor, so Text can be changed on the copy without
			// altering the shared table entry; Size, a nullable struct, is copied by value.
			Tutorial ret = new Tutorial(QuestID, Name, Type, Layer, Duplicate, Size, Text);
			return ret;
		}

		#endregion	// Public Methods
	}
}
