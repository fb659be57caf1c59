/*
 * Scene navigation: changes scenes with an optional stack and screen prefab, forces changes, goes
 * back, reloads, clears the stack, fades in and raises an event before scene changes.
 */
using System.Collections.Generic;

namespace FennoRo.Models
{
	public interface ISceneChanger
	{
		event System.Action OnBeforeSceneChange;
		void ClearOnBeforeSceneChangeAction();
		bool IsFadeOut { get; }
	    void Clear();
		bool Back();
		void Change(string sceneName, bool isSceneStack, string screenPrefabName);
		void Change(string sceneName);
		void Change(string sceneName, string screenPrefabName);
		void ForceChange(string sceneName);
		void FadeIn();
		void Reload();
		void AdjustScreen();
		void SetStaticState(System.Collections.Generic.Stack<string> sceneStack);
	}
}
