/*
 * Tracks which advice messages are waiting to be shown and which have been read, and stores the
 * read set per user and world. The unlock methods queue an advice id only if its master exists and
 * the id is neither recorded as read nor already waiting; they then raise AdviceUpdated.
 * ReadAndSave removes a shown id from the queue and records it according to its master's Repeated
 * mode. Read ids go through a writable cache keyed "Advice_<user>_<world>" and are serialized as a
 * comma-joined list of ids.
 */
using FennoRo.Models;
using Solleren.IteratorTasks;
using FennoRo.Models.Tasks;

using System;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AdviceModel : ModelBase
{
    string _dataPath;
    List<string> _waitingList = new List<string>();

	public event Action<string> AdviceUpdated;

    public AdviceModel(GameModel game) : base(game)
    {
        WritableCacheLoader<Dictionary<string, bool>>  cacheLoader = new WritableCacheLoader<Dictionary<string, bool>>(
            () => { return Game.DataPath; }, () => { return Game.GetWorldId(); }, () => { return GetFileName(); },
            () => AdviceLoader(),
            new CheckedAdviceSerializer());

        CheckedAdvices = new WritableCache<Dictionary<string, bool>>(cacheLoader);
    }

    public WritableCache<Dictionary<string, bool>> CheckedAdvices { get; private set; }

    string UserId
    {
        get { return Game.User.SimpleUser.UserId.ToString(); }
    }

    string WorldId
    {
        get { return Game.GetWorldId(); }
    }

    string GetFileName()
    {
        return "Advice_" + UserId + "_" + WorldId;
    }

    public string Version
    {
        get { return "Advice_" + UserId + "_" + WorldId; }
    }

    string GetWorldId()
    {
        return this.WorldId;
    }

    /// <summary>
    /// Supplies the cache loader with an empty read set through a task started on the game.
    /// </summary>
    Task<Dictionary<string, bool>> AdviceLoader() 
    {
        var task = new Task<Dictionary<string, bool>>(
            (success) => InitializeAdvice(success));
        Game.StartTask(task);
        return task;
    }

    IEnumerator InitializeAdvice(Action<Dictionary<string, bool>> success)
    {
        success(new Dictionary<string, bool>());
        yield return null;
    }

    public Solleren.IteratorTasks.Task Load()
    {
        return CheckedAdvices.Load(Version);
    }

    private void Save()
    {
        // Only entries marked true are written, so entries recorded as false are kept in memory
        // but never persisted.
        Dictionary<string, bool> data = CheckedAdvices.Data
            .Where(d =>  d.Value == true)
            .ToDictionary(x => x.Key, x =>  x.Value);

        CheckedAdvices.Save(Version, data);
    }

	public List<string> WaitingList
	{
		get { return _waitingList; }
	}

	public bool HasWaitingQueue()
	{
		return _waitingList.Count > 0;
	}

    public void UnlockNewFacility(int facilityId)
    {
        EnqueueAdvice("UNLOCKED_NEW_FACILITY_" + facilityId);
    }

    public void UnlockVillageExtension()
    {
        EnqueueAdvice("UNLOCKED_VILLAGE_EXTENSION");
    }

    public void UnlockNewVillage(int number)
    {
        EnqueueAdvice("UNLOCKED_NEW_VILLAGE_" + number);
    }

	void EnqueueAdvice(string advice)
	{
        Game.Master.GetAdviceMaster(advice, (AdviceMaster master) =>
        {
            if (master != null)
            {
				// The check runs after Load completes; _hasChecked is true for any recorded id,
				// whatever its flag.
				Load().OnComplete(t =>
				{
					// 表示済み
			        bool hasChecked = false;
			        bool _hasChecked = CheckedAdvices.Data.TryGetValue(advice, out hasChecked);

					// 待ちリスト
			        bool hasWaiting = _waitingList.Any(x => x == advice);
					
				    if (_hasChecked || hasWaiting) return;

				    _waitingList.Add(advice);
					
					if(AdviceUpdated != null)
						AdviceUpdated(advice);
				});
			}
		});
	}

	public void ClearWaitingList()
	{
		_waitingList.Clear();
	}

	public void ReadAndSave(string adviceId)
	{
        bool hasChecked = true;
        // TryGetValue overwrites hasChecked with false when the id is absent, so only an id
        // already recorded as true returns early.
        CheckedAdvices.Data.TryGetValue(adviceId, out hasChecked);
        
		if(hasChecked)
			return;

        Game.Master.GetAdviceMaster(adviceId, (mst) =>
        {
            _waitingList.Remove(adviceId);

            // MANY advice is never recorded and can be queued again. ONECE is recorded as true and
            // persisted, while LOGIN is recorded as false and kept only in memory.
            if (mst != null && mst.Repeated != AdviceMaster.REPEATED.MANY && !hasChecked)
            {
				CheckedAdvices.Data.Add(adviceId, (mst.Repeated == AdviceMaster.REPEATED.ONECE));
                Save();
            }
        });
	}
    public class CheckedAdviceSerializer : IToStringSerializer<Dictionary<string, bool>>
    {
        public string ToString(Dictionary<string, bool> value)
        {
            return string.Join(",", value.Keys.ToArray<string>());
        }

        /// <summary>
        /// Every id in the string maps to true; for example "A,B" gives {A: true, B: true}.
        /// </summary>
        public Dictionary<string, bool> Parse(string serialized)
        {
            var adviceIds = serialized.Split(',');
            var dictionary = new Dictionary<string, bool>();
            foreach (var x in adviceIds)
            {
                dictionary[x] = true;
            }
            return dictionary;
        }
    }
}

public class AdviceLoaderResponce
{
	public Dictionary<string, bool> UsedAdvices;
}
