using FennoRo.Constant;
using System;

namespace FennoRo.RPC
{
    /// <summary>
    /// Date helpers shared by every IQueueItem type; the dates are stored as strings and parsed on
    /// each call.
    /// </summary>
    public static class IQueueItemExtensions
    {
        /// <summary>
        /// 残り時間
        /// </summary>
        /// <param name="q">キュー</param>
        /// <param name="now">現在時刻</param>
        /// <returns>残り時間</returns>
        public static TimeSpan GetRemainingTime(this IQueueItem q, DateTime now)
        {
            // Negative once ReserveDate has passed. DateTime.Parse throws if the string is null or
            // not a recognizable date.
            return DateTime.Parse(q.ReserveDate) - now;
        }

        /// <summary>
        /// 残り時間文字列
        /// </summary>
        /// <param name="q">キュー</param>
        /// <param name="now">現在時刻</param>
        /// <returns>残り時間文字列</returns>
        public static string GetRemainingTimeString(this IQueueItem q, DateTime now)
        {
            var time = q.GetRemainingTime(now);
            return Constants.getTimeSpanString(time);
        }

        /// <summary>
        /// キュー発生時刻
        /// </summary>
        /// <param name="q">キュー</param>
        /// <returns>時刻</returns>
        public static DateTime GetCreateDate(this IQueueItem q)
        {
            // Parsed again on every call; the result is not cached.
            return DateTime.Parse(q.CreateDate);
        }

        /// <summary>
        /// キュー終了時刻
        /// </summary>
        /// <param name="q">キュー</param>
        /// <returns>時刻</returns>
        public static DateTime GetReserveDate(this IQueueItem q)
        {
            return DateTime.Parse(q.ReserveDate);
        }
    }
}
