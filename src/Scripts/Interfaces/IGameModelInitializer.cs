/*
 * Setter-based injection of the data path, updater, scene changer, fader, common object, two task
 * schedulers and native hook.
 */
namespace FennoRo.Models
{
	internal interface IGameModelInitializer
	{
		void SetDataPath(string dataPath);
		void SetUpdater(IUpdater updater);
		void SetScene(ISceneChanger scene);
		void SetFader(IFader fader);
		void SetCommonObject(ICommonObject common);
		void SetTaskScheduler(ITaskScheduler scheduler);
		void SetSharedTaskScheduler(ITaskScheduler scheduler);
		void SetNativeHook(INativeHook hook);
	}
}
