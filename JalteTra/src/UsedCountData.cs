/*
 * Tracks how many licenses of each feature are in use as change entries arrive, and writes one CSV
 * row per day with each feature's average and peak. A per-user-and-feature tally decides whether
 * an entry changes a feature's count. The counts themselves live in FeatureUsedCount24, whose
 * daily maximum ChangeDate resets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalteTra
{
    class UsedCountData
    {
        private FeatureUsedCount24 usedCount24;
        private UsedUserFeatureDictionary usedUserFeature = new UsedUserFeatureDictionary();
        private DateTime logLastTime;
        private UserFeature feature;

        internal UsedCountData(int featureCount, DateTime logLastTime, Symbols symbols)
        {
            this.logLastTime = logLastTime;
            usedCount24 = new FeatureUsedCount24(featureCount, symbols);
        }
        internal void AddEntry(ChangeLicense entry)
        {
            feature.FeatureIndex = entry.FeatureIndex;
            feature.UserIndex = entry.UserIndex;
            switch (entry.Type)
            {
                case ChangeLicense.ChangeType.Out:
                    // The feature count moves only when the tally's Increment or Decrement returns
                    // true. Shutdown entries match no case and change nothing.
                    if (usedUserFeature.Increment(feature))
                    {
                        usedCount24.Increment(entry.FeatureIndex, entry.Time);
                    }
                    break;
                case ChangeLicense.ChangeType.In:
                    if (usedUserFeature.Decrement(feature))
                    {
                        usedCount24.Decrement(entry.FeatureIndex, entry.Time);
                    }
                    break;
                case ChangeLicense.ChangeType.AllIn:
                    ClearCount(entry.VendorIndex);
                    break;
            }
        }
        internal void ChangeDate()
        {
            usedCount24.ResetMax();
        }
        /// <summary>
        /// A reset clears the counts for this vendor's features but empties the user-feature tally
        /// for all vendors.
        /// </summary>
        private void ClearCount(int vendorIndex)
        {
            usedCount24.ClearCount(vendorIndex);
            usedUserFeature.Clear();
        }
        internal void Output(System.IO.StreamWriter sw, DateTime date, List<int> allFeatureList)
        {
            Output(sw, date, -1, allFeatureList);
        }
        /// <summary>
        /// A lastHour of -1 comes from the overload without an hour. Each feature adds its average,
        /// with two decimals, and its maximum.
        /// </summary>
        internal void Output(System.IO.StreamWriter sw, DateTime date, int lastHour, List<int> allFeatureList)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("\"{0:yyyy/MM/dd}\"", date);
            foreach (int featureIndex in allFeatureList)
            {
                GetUsedCountResult result = usedCount24.GetUsedCount(featureIndex, lastHour);
                sb.AppendFormat(",\"{0:F2}\",\"{1}\"", result.Average, result.Max);
            }
            sw.WriteLine(sb.ToString());
        }
    }
}
