/*
 * Screen fader: reports fade-out state, fades in or out with an optional screen prefab and
 * completion callback, and adjusts the screen.
 */
namespace FennoRo.Models
{
	public interface IFader
	{
		bool IsFadeOut { get; }

	    void FadeIn();
		void FadeIn(string screenPrefabName);
		void FadeOut();
		void FadeOut(string screenPrefabName);
		void FadeOut(System.Action onFadeOutComplete);
		void FadeOut(string screenPrefabName, System.Action onFadeOutComplete);

		void AdjustScreen();
	}
}
