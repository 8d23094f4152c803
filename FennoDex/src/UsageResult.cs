/*
 * Result holders filled by FeatureResults and read by the CSV writers. UsageResult keeps two lists
 * indexed by the same bucket, counted from Start. The per-user types pair a User with its spans or
 * with their summed TimeSpan.
 */
using System;
using System.Collections.Generic;

namespace FennoDex
{
    /// <summary>
    /// ライセンスの変化の集計結果 (集計単位ごとの最大使用数と拒否数)
    /// </summary>
    internal class UsageResult
    {
        /// <summary>
        /// 最初の集計単位の開始日時
        /// </summary>
        internal DateTime Start { get; set; }

        /// <summary>
        /// One value per bucket from Start on: the most licences out at once in that bucket.
        /// </summary>
        internal List<int> UsageCount { get; } = new List<int>();

        /// <summary>
        /// Same index as UsageCount: the denials timed inside that bucket.
        /// </summary>
        internal List<int> DeniedCount { get; } = new List<int>();
    }

    /// <summary>
    /// 使用期間
    /// </summary>
    internal class DateTimeSpan
    {
        /// <summary>
        /// No order check; AddSpan only creates spans with start before end.
        /// </summary>
        internal DateTimeSpan(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        internal DateTime Start { get; }

        internal DateTime End { get; }
    }

    /// <summary>
    /// ユーザーの使用期間の一覧
    /// </summary>
    internal class UsageByUser
    {
        /// <summary>
        /// The list is kept as given. GetUsageByUserResult passes only non-empty lists, in time
        /// order.
        /// </summary>
        internal UsageByUser(User user, List<DateTimeSpan> spanList)
        {
            User = user;
            SpanList = spanList;
        }

        internal User User { get; }

        internal List<DateTimeSpan> SpanList { get; }
    }

    /// <summary>
    /// ライセンスの変化のユーザ集計結果
    /// </summary>
    internal class UsageByUserResult
    {
        internal List<UsageByUser> UserUsageSpanList { get; } = new List<UsageByUser>();
    }

    /// <summary>
    /// ユーザーの使用時間の合計
    /// </summary>
    internal class UserTotalUsage
    {
        internal UserTotalUsage(User user, TimeSpan span)
        {
            User = user;
            Span = span;
        }

        internal User User { get; }

        internal TimeSpan Span { get; }
    }

    /// <summary>
    /// ライセンスのユーザ毎利用時間の集計結果
    /// </summary>
    internal class TotalUsageByUserResult
    {
        internal List<UserTotalUsage> TotalUsageList { get; } = new List<UserTotalUsage>();
    }
}
