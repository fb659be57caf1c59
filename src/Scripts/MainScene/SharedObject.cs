/*
 * Survives scene loads and gives GameModel.Current a task scheduler that runs coroutines on this
 * object, plus the temporary cache folder as its data path.
 */
using UnityEngine;
using FennoRo;
using FennoRo.Models;
using FennoRo.Views;

public class SharedObject : MonoBehaviour
{
	private CoroutineTaskScheduler _scheduler;

	void Awake () {
		DontDestroyOnLoad(transform.gameObject);
		InitTask();
	}

	private void InitTask()
	{
		_scheduler = new CoroutineTaskScheduler(StartCoroutine);
		IGameModelInitializer model = GameModel.Current;
		model.SetSharedTaskScheduler(_scheduler);
		model.SetDataPath(Application.temporaryCachePath);
	}
}
