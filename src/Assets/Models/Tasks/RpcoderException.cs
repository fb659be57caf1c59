/*
 * Exception carrying an error type and a target scene alongside its message, plus an optional
 * chain of tasks for custom error handling. Both constructors turn a null message into an empty
 * string. AddCustomErrorHandler builds one chained Task, which CustomErrorHandler exposes.
 * ToString shows all three values only in debug builds.
 */
using System;
using Solleren.IteratorTasks;
using FennoRo.Constant;
using UnityEngine;

namespace FennoRo.Models.Tasks
{

    /// <summary>
    /// RpcoderExceptionの例外クラス
    /// </summary>
    public class RpcoderException : Exception
    {

        /// <summary>
        /// Stays null until the first AddCustomErrorHandler call; after that it holds the combined
        /// handler task.
        /// </summary>
        private Task _errorHandler = null;

        /// <summary>例外クラスのコンストラクタ。</summary>
        /// <param name="errorType"></param>
        /// <param name="message">メッセージ。</param>
        /// <param name="targetScene"></param>
        public RpcoderException(string errorType, String message, String targetScene)
            : base(message == null ? String.Empty : message)
        {
            this.ErrorType = errorType;
            this.TargetScene = targetScene;
        }

        /// <summary>例外クラスのコンストラクタ。</summary>
        /// <param name="errorType"></param>
        /// <param name="message">メッセージ。</param>
        /// <param name="targetScene"></param>
        /// <param name="innerException">この例外の原因となった内部例外。</param>
        public RpcoderException(string errorType, String message, String targetScene = null, Exception innerException = null)
            : base(message == null ? String.Empty : message, innerException)
        {
            this.ErrorType = errorType;
            this.TargetScene = targetScene;
        }
        
        public Task CustomErrorHandler
        {
            get { return _errorHandler; }
        }

        public void AddCustomErrorHandler(Task t) {
            if (_errorHandler == null) {
                _errorHandler = t;
            } else {
                // Each later handler is chained after the current task, and the field is replaced
                // by the combined task, so handlers added as A then B end up as A continued by B.
                _errorHandler = _errorHandler.ContinueWithTask(() => t);
            }
        }

        /// <summary>
        /// Release builds return only the message: for type "X", message "m" and scene "Title", a
        /// debug build gives "X, m, Title" and a release build gives "m".
        /// </summary>
        public override String ToString() {
            if (Debug.isDebugBuild) {
                return String.Format("{0}, {1}, {2}", this.ErrorType, this.Message, this.TargetScene);
            }

            return this.Message;
        }

        public String ErrorType { get; private set; }
        public String TargetScene { get; private set; }
    }
}
