/*
 * Shares one task among callers: Task returns the current task, calling the factory only when none
 * exists or the last one was canceled or faulted, and completion clears it so the next read starts
 * fresh.
 */
using System;
using Solleren.IteratorTasks;

namespace FennoRo.Infrastructure
{
    internal class DistinctTaskRunner
    {
        private Func<Task> _taskCreater;
        private Task _task;

        public DistinctTaskRunner(Func<Task> taskCreater)
        {
            this._taskCreater = taskCreater;
        }

        public Task Task
        {
            get
            {
                if (this._task == null || this._task.IsCanceled || this._task.IsFaulted)
                {
                    this._task = this._taskCreater();
                    this._task.OnComplete(t => this._task = null);
                }
                return this._task;
            }
        }
    }
}
