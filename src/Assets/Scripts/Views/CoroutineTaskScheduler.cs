/*
 * Runs iterator-based tasks as Unity coroutines through the injected start delegate, and tracks
 * each started task in a table until it completes or is cancelled. Suspend and Resume set a shared
 * flag that each task's wrapper coroutine checks on every pass. Shutdown moves the state from
 * Running to ShuttingDown and stores a callback, which RemoveTask fires once the table empties.
 * The timeout only takes effect if the owner calls CheckShutdownTimeout repeatedly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solleren.IteratorTasks;
using FennoRo.Models;
using UnityEngine;

namespace FennoRo.Views
{
    public class CoroutineTaskScheduler : ITaskScheduler
    {
        public CoroutineTaskScheduler(Func<IEnumerator, Coroutine> startCoroutine)
        {
            StartCoroutine = startCoroutine;
        }

        void ITaskScheduler.SetShutdownTimeout(int seconds)
        {
            _shutdownTimeout = TimeSpan.FromSeconds(seconds);
        }

        /// <summary>
        /// Returns null and registers nothing when the scheduler has left Running or the task is
        /// not in Running status. Otherwise it returns the Coroutine from the start delegate.
        /// </summary>
        object ITaskScheduler.StartTask(Task task)
        {
            if (this.state != TaskState.Running)
                return null;

            if (task.Status != Task.State.Running)
                return null;

            AddTask(task);    //　生成時に走らせる

            // Removal is hooked before the coroutine starts. When shutting down, the last removal
            // completes the shutdown.
            task.OnComplete(t => RemoveTask(task));   //　終了したら消す

            return StartCoroutine(Suspendable(task));
        }

        void ITaskScheduler.CancelTask(Task task)
        {
            int count;
            // Tasks this scheduler is not tracking are ignored.
            if (runningTasks.TryGetValue(task, out count))
            {
                task.ForceCancel();
                RemoveTask(task);
            }
        }

        void ITaskScheduler.Suspend()
        {
            _suspended = true;
        }

        void ITaskScheduler.Resume()
        {
            _suspended = false;
        }

        bool ITaskScheduler.IsSuspend
        {
            get { return _suspended; }
        }

        IEnumerable<Task> ITaskScheduler.RunningTasks
        {
            get { return this.runningTasks.Keys; }
        }

        /// <summary>
        /// With no tracked tasks, the callback runs at once and the state becomes ShutDown. A
        /// finished shutdown also calls back at once. Otherwise callbacks build up in onShutdown,
        /// and each call restarts the timeout clock.
        /// </summary>
        void ITaskScheduler.Shutdown(Action whenAll)
        {
            if (runningTasks.Count == 0)
            {
                this.state = TaskState.ShutDown;
                whenAll();
                return;
            }

            if (this.state == TaskState.ShutDown)
            {
                whenAll();
                return;
            }

            this.onShutdown += whenAll;
            this.state = TaskState.ShuttingDown;

            shutdownBiginingTime = System.DateTime.Now;
        }

        bool ITaskScheduler.IsShuttingDown
        {
            get 
            { 
                return this.state == TaskState.ShuttingDown || this.state == TaskState.ShutDown; 
            }
        }

        public Func<IEnumerator, Coroutine> StartCoroutine
        {
            get;
            private set;
        }

        /// <summary>
        /// Maps each task to a counter. The first add stores 0 and repeat adds raise it. RemoveTask
        /// lowers it and drops the entry at 0 or below.
        /// </summary>
        private Dictionary<Task, int> runningTasks = new Dictionary<Task, int>();
        private DateTime shutdownBiginingTime;
      
        TimeSpan _shutdownTimeout = TimeSpan.FromSeconds(18);
        
        bool _suspended = false;
        
        public TimeSpan ShutdownTimeout { get { return _shutdownTimeout; } }
        
        TaskState state = TaskState.Running;
        Action onShutdown;

        /// <summary>
        /// Does nothing unless shutting down. Once the time since Shutdown passes ShutdownTimeout
        /// (18 s by default, so 19 s triggers it), every tracked task is force-cancelled and the
        /// table is cleared. The player is then logged out and the Title scene is forced.
        /// </summary>
        public void CheckShutdownTimeout()
        {
            if(this.state == TaskState.ShuttingDown)
            {
                DateTime timeoutTime = System.DateTime.Now;
                TimeSpan elapsedTime = timeoutTime - shutdownBiginingTime;

                if (elapsedTime > ShutdownTimeout)
                {
                    foreach(var task in runningTasks.Keys)
                    {
                        task.ForceCancel();
                    }

                    // シャットダウン処理をここで
                    runningTasks.Clear();
                    GameModel.Current.Logout();
                    GameModel.Current.SceneChanger.ForceChange("Title");
                }
            }
        }

        void AddTask(Task t)
        {
            int count;
            if (runningTasks.TryGetValue(t, out count))
            {
                count++;
            }
            else
            {
                count = 0;
            }

            runningTasks[t] = count;
        }

        void RemoveTask(Task t)
        {
            int count;
            if (runningTasks.TryGetValue(t, out count))
            {
                count--;
                if (count <= 0)
                {
                    runningTasks.Remove(t);
                }
                else
                {
                    runningTasks[t] = count;
                }
            }

            // The delegate is copied to a local before the null check and the call.
            if (this.state == TaskState.ShuttingDown && runningTasks.Count == 0)
            {
                this.state = TaskState.ShutDown;
                var d = onShutdown;
                if (d != null)
                {
                    d();
                }
            }
        }

        /// <summary>
        /// While suspended, it yields null each pass without calling MoveNext, so the task stays
        /// where it is until Resume. Otherwise it advances one step and yields the task's current
        /// value to Unity.
        /// </summary>
        IEnumerator Suspendable(Task task)
        {
            while (!task.IsDone)
            {
                if (this._suspended)
                {
                    yield return null;
                    continue;
                }

                if (task.MoveNext())
                    yield return task.Current;
            }
        }
        
        private enum TaskState
        {
            Running,
            ShuttingDown,
            ShutDown,
        }
        
        
    }
}
