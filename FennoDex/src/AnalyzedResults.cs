using System;
using System.Collections.Generic;
using System.Linq;
using JalteTra;

namespace FennoDex
{
    /// <summary>
    /// ライセンス利用ログ解析結果
    /// </summary>
    internal class AnalyzedResults
    {
        private LicenseLog log;
        // Features[i] is the log's feature featureIndexes[i].
        private int[] featureIndexes;

        internal AnalyzedResults(LicenseLog log)
        {
            this.log = log;
            Symbols symbols = log.Symbols;
            Users = symbols.UserNameList.Select(name => new User(name)).ToArray();
            featureIndexes = log.ChangeLicenseList.Select(entry => entry.FeatureIndex)
                .Concat(log.DeniedList.Select(entry => entry.FeatureIndex))
                .Where(index => index >= 0)
                .Distinct()
                .ToArray();
            Features = featureIndexes
                .Select(index => new Feature(symbols.GetFeatureName(index), symbols.GetVendorName(symbols.GetVendorIndex(index)), symbols.GetFeatureDisplay(index)))
                .ToArray();
        }

        /// <summary>
        /// ログに記録された機能
        /// </summary>
        internal Feature[] Features { get; }

        /// <summary>
        /// ログに記録されたユーザー (ログのユーザー番号順)
        /// </summary>
        internal User[] Users { get; }

        /// <summary>
        /// Results of the feature of the same vendor and name, or null when the log has none.
        /// </summary>
        internal FeatureResults GetResults(Feature feature)
        {
            int i = Array.FindIndex(Features, f => f.VendorName == feature.VendorName && f.Name == feature.Name);
            return i < 0 ? null : new FeatureResults(log, featureIndexes[i], Users);
        }
    }

    /// <summary>
    /// 一つの機能の集計結果
    /// </summary>
    internal class FeatureResults
    {
        private LicenseLog log;
        private int featureIndex;
        private int vendorIndex;
        private User[] users;

        internal FeatureResults(LicenseLog log, int featureIndex, User[] users)
        {
            this.log = log;
            this.featureIndex = featureIndex;
            this.vendorIndex = log.Symbols.GetVendorIndex(featureIndex);
            this.users = users;
        }

        /// <summary>
        /// The feature's changes with the RESETs of its vendor, in log order.
        /// </summary>
        private IEnumerable<ChangeLicense> Changes
        {
            get
            {
                return log.ChangeLicenseList.Where(entry => entry.FeatureIndex == featureIndex ||
                    (entry.Type == ChangeLicense.ChangeType.AllIn && entry.VendorIndex == vendorIndex));
            }
        }

        /// <summary>
        /// One bucket per unit from the unit that holds start while the bucket starts before end.
        /// A bucket's usage is the most licences out at once in it, counted as 使用数.csv counts
        /// them (a user holding the feature twice counts once, a RESET releases all); the count
        /// carried in at its start counts too. Returns null when end is not after start.
        /// </summary>
        internal UsageResult GetUsageResult(DateTime start, DateTime end, ShowResultSettings.Unit unit)
        {
            if (end <= start)
                return null;

            UsageResult result = new UsageResult();
            result.Start = DateTimeHelper.GetCurrentBorder(start, unit);
            UsedUserFeatureDictionary used = new UsedUserFeatureDictionary();
            CountAndMax count = new CountAndMax();
            List<ChangeLicense> changes = Changes.ToList();
            // The denied list is in time order too, so both lists are walked once.
            List<Denied> denied = log.DeniedList.Where(entry => entry.FeatureIndex == featureIndex).ToList();
            int next = 0;
            int nextDenied = 0;
            for (; next < changes.Count && changes[next].Time < result.Start; ++next)
                Apply(changes[next], used, ref count);
            while (nextDenied < denied.Count && denied[nextDenied].Time < result.Start)
                ++nextDenied;

            DateTime nextBorder;
            for (DateTime border = result.Start; border < end; border = nextBorder)
            {
                nextBorder = DateTimeHelper.GetNextBorder(border, unit);
                count.Max = count.Count;
                for (; next < changes.Count && changes[next].Time < nextBorder; ++next)
                    Apply(changes[next], used, ref count);
                result.UsageCount.Add(count.Max);
                int firstDenied = nextDenied;
                while (nextDenied < denied.Count && denied[nextDenied].Time < nextBorder)
                    ++nextDenied;
                result.DeniedCount.Add(nextDenied - firstDenied);
            }
            return result;
        }

        private static void Apply(ChangeLicense entry, UsedUserFeatureDictionary used, ref CountAndMax count)
        {
            UserFeature key = new UserFeature(entry.UserIndex, entry.FeatureIndex);
            switch (entry.Type)
            {
                case ChangeLicense.ChangeType.Out:
                    if (used.Increment(key))
                        count.Increment();
                    break;
                case ChangeLicense.ChangeType.In:
                    if (used.Decrement(key))
                        count.Decrement(false);
                    break;
                case ChangeLicense.ChangeType.AllIn:
                    count.Count = 0;
                    used.Clear();
                    break;
            }
        }

        /// <summary>
        /// Each accepted user with use between start and end, by name. Returns null when end is
        /// not after start.
        /// </summary>
        internal UsageByUserResult GetUsageByUserResult(DateTime start, DateTime end, NWFilter filter)
        {
            if (end <= start)
                return null;

            UsageByUserResult result = new UsageByUserResult();
            foreach (KeyValuePair<User, List<DateTimeSpan>> spans in GetSpansByUser(start, end, filter))
            {
                if (spans.Value.Count > 0)
                    result.UserUsageSpanList.Add(new UsageByUser(spans.Key, spans.Value));
            }
            return result;
        }

        /// <summary>
        /// Every accepted user, by name, with the sum of its spans between start and end. Returns
        /// null when end is not after start.
        /// </summary>
        internal TotalUsageByUserResult GetTotalUsageByUserResult(DateTime start, DateTime end, NWFilter filter)
        {
            if (end <= start)
                return null;

            TotalUsageByUserResult result = new TotalUsageByUserResult();
            foreach (KeyValuePair<User, List<DateTimeSpan>> spans in GetSpansByUser(start, end, filter))
            {
                result.TotalUsageList.Add(new UserTotalUsage(spans.Key, new TimeSpan(spans.Value.Sum(span => (span.End - span.Start).Ticks))));
            }
            return result;
        }

        /// <summary>
        /// A null filter takes every user.
        /// </summary>
        private IEnumerable<KeyValuePair<User, List<DateTimeSpan>>> GetSpansByUser(DateTime start, DateTime end, NWFilter filter)
        {
            return Enumerable.Range(0, users.Length)
                .Where(userIndex => filter == null || filter.IsTargetUser(users[userIndex]))
                .OrderBy(userIndex => users[userIndex].Name)
                .Select(userIndex => new KeyValuePair<User, List<DateTimeSpan>>(users[userIndex], GetSpans(userIndex, start, end)));
        }

        /// <summary>
        /// The user's spans measured as ユーザー毎使用時間.csv measures them: overlapping OUTs
        /// merge, a RESET closes, a licence still out at the log's end closes at LogLastTime.
        /// Spans are clipped to start..end and come in time order.
        /// </summary>
        private List<DateTimeSpan> GetSpans(int userIndex, DateTime start, DateTime end)
        {
            List<DateTimeSpan> spans = new List<DateTimeSpan>();
            int count = 0;
            DateTime open = new DateTime();
            foreach (ChangeLicense entry in Changes.Where(entry => entry.UserIndex == userIndex || entry.Type == ChangeLicense.ChangeType.AllIn))
            {
                switch (entry.Type)
                {
                    case ChangeLicense.ChangeType.Out:
                        if (count++ == 0)
                            open = entry.Time;
                        break;
                    case ChangeLicense.ChangeType.In:
                        if (count > 0 && --count == 0)
                            AddSpan(spans, open, entry.Time, start, end);
                        break;
                    case ChangeLicense.ChangeType.AllIn:
                        if (count > 0)
                            AddSpan(spans, open, entry.Time, start, end);
                        count = 0;
                        break;
                }
            }
            if (count > 0)
                AddSpan(spans, open, log.LogLastTime, start, end);
            return spans;
        }

        private static void AddSpan(List<DateTimeSpan> spans, DateTime from, DateTime to, DateTime start, DateTime end)
        {
            if (from < start)
                from = start;
            if (to > end)
                to = end;
            if (from < to)
                spans.Add(new DateTimeSpan(from, to));
        }
    }
}
