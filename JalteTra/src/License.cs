/*
 * Holds the parsed license events and writes three CSV reports and an intermediate dump from them.
 * The parser feeds events through the Add...Entry methods. These register names in the shared
 * Symbols table and append index-based ChangeLicense or Denied records, and LogLastTime closes any
 * use still open at the end. OutputLog writes per-user usage time, then daily average and peak
 * counts, then daily denial counts, raising Progress across the ranges 0-40, 40-80 and 80-100. An
 * IOException from any writer is caught and its message is kept in ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace JalteTra
{
    class LicenseLog
    {
        private Symbols symbols = new Symbols();
        private List<Denied> deniedList = new List<Denied>();
        private List<ChangeLicense> changeLicenseList = new List<ChangeLicense>();
        // 最終ログ時刻。ライセンスを利用したまま放置するようなログの時に日付変更を入れるために使用。
        // これの読み出しはMainからするので internal になっている。
        internal DateTime LogLastTime;

        internal Symbols Symbols { get { return symbols; } }
        internal List<ChangeLicense> ChangeLicenseList { get { return changeLicenseList; } }
        internal List<Denied> DeniedList { get { return deniedList; } }

        private string errorMessage;
        internal string ErrorMessage
        {
            get { return errorMessage; }
        }

        /// <summary>
        /// The entry is recorded only when AddNames succeeds, and that same success flag is
        /// returned to the caller.
        /// </summary>
        internal bool AddGetLicenseEntry( string userName, string vendorName, string featureName, DateTime time)
        {
            AddNamesResult result = symbols.AddNames(vendorName, featureName, userName );
            if (result.Result)
            {
                changeLicenseList.Add(new ChangeLicense(result.UserIndex, result.VendorIndex, result.FeatureIndex, time, ChangeLicense.ChangeType.Out));
            }
            return result.Result;
        }
        internal bool AddReturnLicenseEntry( string userName, string vendorName, string featureName, DateTime time)
        {
            AddNamesResult result = symbols.AddNames(vendorName, featureName, userName );
            if (result.Result)
            {
                changeLicenseList.Add(new ChangeLicense(result.UserIndex, result.VendorIndex, result.FeatureIndex, time, ChangeLicense.ChangeType.In));
            }
            return result.Result;
        }
        /// <summary>
        /// A reset names only a vendor. If no earlier line introduced that vendor, nothing is
        /// recorded, yet true is returned either way. User and feature are set to -1, which the
        /// feature-column queries below filter out.
        /// </summary>
        internal bool AddResetLicenseEntry(string vendorName, DateTime time)
        {
            int vi = symbols.FindVendor(vendorName);
            if (vi >= 0)
            {
                changeLicenseList.Add(new ChangeLicense(-1, vi, -1, time, ChangeLicense.ChangeType.AllIn));
            }
            return true;
        }
        internal bool AddDeniedEntry( string userName, string vendorName, string featureName, DateTime time)
        {
            AddNamesResult result = symbols.AddNames(vendorName, featureName, userName );
            if (result.Result)
            {
                deniedList.Add(new Denied(result.UserIndex, result.VendorIndex, result.FeatureIndex, time));
            }
            return result.Result;
        }
        /// <summary>
        /// Shutdown entries are stored, but neither usage-time summing nor concurrent counting acts
        /// on them, because their switches have no Shutdown case.
        /// </summary>
        internal bool AddShutDownEntry(string userName, string vendorName, string featureName, DateTime time)
        {
            AddNamesResult result = symbols.AddNames(vendorName, featureName, userName);
            if (result.Result)
            {
                changeLicenseList.Add(new ChangeLicense(result.UserIndex, result.VendorIndex, result.FeatureIndex, time, ChangeLicense.ChangeType.Shutdown));
            }
            return result.Result;
        }

        internal bool OutputLog(Parameters parameters)
        {
            // The percentage is reset before and after the run, so a value left by an earlier run
            // cannot suppress progress events in this one.
            percentage = 0;
            // && short-circuits, so when one report fails the later ones are not written and
            // ErrorMessage holds the failing writer's message.
            bool result = OutputUsedTimeSpanPerUser(parameters) && OutputCountList(parameters) && OutputDeniedList(parameters);
            percentage = 0;
            return result;
        }
        private static string UsedTimeSpanPerUserFileName = "ユーザー毎使用時間.csv";
        private static string CountFileName = "使用数.csv";
        private static string DeniedListFileName = "拒否数.csv";


        private static string UsedTimeSpanPerUserFilePath(string folderPath)
        {
            return Path.Combine(folderPath, UsedTimeSpanPerUserFileName);
        }
        private static string CountFilePath(string folderPath)
        {
            return Path.Combine(folderPath, CountFileName);
        }
        private static string DeniedListFilePath(string folderPath)
        {
            return Path.Combine(folderPath, DeniedListFileName);
        }
        private bool OutputUsedTimeSpanPerUser(Parameters parameters)
        {
            // Feature columns come from every change entry that has a feature, across the whole
            // log rather than only the selected days; reset entries carry -1 and are left out.
            // With no such entries no file is written and the step still counts as success.
            IEnumerable<int> entries = (from d in changeLicenseList where d.FeatureIndex >= 0 select d.FeatureIndex).Distinct();
            if (entries == null || !entries.Any())
            {
                return true;
            }
            List<int> allFeatures = new List<int>(entries);
            allFeatures.Sort(new CompareFeatureIndex(this.symbols));
            try
            {

                // The file is overwritten and written as UTF-16 with a byte-order mark. Only
                // IOException is caught; other exception types reach the caller.
                using (StreamWriter sw = new StreamWriter(UsedTimeSpanPerUserFilePath(parameters.OutputFolderPath), false, Encoding.Unicode))
                {
                    OutputUsedTimeSpanPerUserHeader(sw, allFeatures);
                    OutputUsedTimeSpanPerUser(sw, allFeatures, parameters);
                }
            }
            catch (IOException ex)
            {
                this.errorMessage = ex.Message;
                return false;
            }
            return true;
        }
        private void OutputUsedTimeSpanPerUserHeader(StreamWriter sw, List<int> allFeatures)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ユーザー名");
            foreach (int featureIndex in allFeatures)
            {
                sb.AppendFormat(",\"{0}\"", symbols.GetFeatureDisplay(featureIndex));
            }
            sw.WriteLine(sb.ToString());
        }
        /// <summary>
        /// Builds the user-by-feature grid once, then writes one row per user known to Symbols. A
        /// feature the user never held shows 00:00:00.
        /// </summary>
        private void OutputUsedTimeSpanPerUser(StreamWriter sw, List<int> allFeatures, Parameters parameters)
        {
            StringBuilder sb = new StringBuilder();
            ChangeLicenseListPerUserFeature listPerUserFeature = new ChangeLicenseListPerUserFeature(symbols.UserNameList.Count, symbols.FeatureNameList.Count, symbols);
            listPerUserFeature.Add(this.changeLicenseList, parameters);

            for (int userIndex = 0; userIndex < symbols.UserNameList.Count; userIndex++)
            {
                sb.Length = 0;
                int featureNumber = 0;
                foreach (int featureIndex in allFeatures)
                {
                    TellOutputUsedTimeSpanPerUserPercentage(userIndex, featureNumber++, allFeatures);
                    List<ChangeLicense> entries = listPerUserFeature.GetListPerFeature(userIndex, featureIndex);
                    TimeSpan usedTimeSpan = new TimeSpan();
                    if (entries != null && entries.Any())
                    {
                        usedTimeSpan = getUsedTimeSpan(entries, parameters);
                    }
                    // Hours come from TotalHours, so they run past 24: a span of 1 day 2 h 3 min 4
                    // s prints as 26:03:04.
                    sb.AppendFormat(",\"{0:00}:{1:00}:{2:00}\"", Math.Floor(usedTimeSpan.TotalHours), usedTimeSpan.Minutes, usedTimeSpan.Seconds);
                }
                // Every cell already starts with a comma, so the quoted user name is put in front
                // of them once the row is complete.
                if (sb.Length > 0)
                {
                    sb.Insert(0, string.Format("\"{0}\"", symbols.UserNameList[userIndex]));
                    sw.WriteLine(sb.ToString());
                }
            }
        }
        private void TellOutputUsedTimeSpanPerUserPercentage(int userIndex, int featureNumber, List<int> allFeatures)
        {
            // Maps the cell being computed onto 0-40 %. With 2 users and 5 features n is 10, and
            // user 1 at feature number 3 gives 40 * (5 + 3) / 10 = 32.
            int n = allFeatures.Count * symbols.UserNameList.Count;
            if (n > 0)
            {
                int per = (40 * (userIndex * allFeatures.Count + featureNumber)) / n;
                TellProgress(per);
            }
        }
        /// <summary>
        /// Clips the interval from start to end to the selected days and returns its length. A
        /// reversed or empty interval, or one lying wholly outside the days, gives zero. An end
        /// dated after EndDay moves to EndDay plus one day, and a start dated before StartDay moves
        /// to StartDay. With both parameters at midnight, StartDay on day 1, EndDay on day 3, start
        /// at 22:00 on day 0 and end at 01:00 on day 4, the result covers day 1 through day 3: 72
        /// hours.
        /// </summary>
        private TimeSpan getTimeSpan(Parameters parameters, DateTime start, DateTime end)
        {
            TimeSpan retv = new TimeSpan(0);
            if (start < end)
            {
                DateTime startDay = start.Date;
                DateTime endDay = end.Date;
                if (endDay >= parameters.StartDay && startDay <= parameters.EndDay)
                {
                    if (endDay > parameters.EndDay)
                    {
                        end = parameters.EndDay + new TimeSpan(1, 0, 0, 0);
                    }
                    if (startDay < parameters.StartDay)
                    {
                        start = parameters.StartDay;
                    }
                    retv += end - start;
                }
            }
            return retv;
        }
        /// <summary>
        /// Sums the time this user held the feature at least once, counting overlapping checkouts
        /// only once. usedCount tracks how many OUTs are open, and the span opens at the first one;
        /// an IN closes the span only when the count is 0 or 1. For OUT 9:00, OUT 10:00, IN 11:00,
        /// IN 12:00 the count goes 1, 2, 1, and the last IN adds 9:00-12:00: three hours, not four.
        /// </summary>
        private TimeSpan getUsedTimeSpan(IEnumerable<ChangeLicense> entries, Parameters parameters)
        {
            TimeSpan usedPeriod = new TimeSpan(0);
            int usedCount = 0;
            // The default is the minimum DateTime, so an IN reached before any OUT has its span
            // clipped by getTimeSpan to begin at StartDay.
            DateTime start = new DateTime();
            foreach (ChangeLicense entry in entries)
            {
                switch (entry.Type)
                {
                    case ChangeLicense.ChangeType.Out:
                        if (usedCount == 0)
                        {
                            usedCount = 1;
                            start = entry.Time;
                        }
                        else
                        {
                            usedCount++;
                        }
                        break;
                    case ChangeLicense.ChangeType.In:
                        if (usedCount < 2)
                        {
                            usedPeriod += getTimeSpan(parameters, start, entry.Time);
                            usedCount = 0;
                            // The span is counted, so a later IN without an OUT of its own adds nothing.
                            start = DateTime.MaxValue;
                        }
                        else
                        {
                            usedCount--;
                        }
                        break;
                    // A vendor reset ends any open span at the reset time. MaxValue then makes a
                    // following IN add nothing until a new OUT sets a start.
                    case ChangeLicense.ChangeType.AllIn:
                        if (usedCount > 0)
                        {
                            usedPeriod += getTimeSpan(parameters, start, entry.Time);
                            usedCount = 0;
                        }
                        start = DateTime.MaxValue;
                        break;
                }
            }
            // A use still open after the last entry runs until LogLastTime.
            if (usedCount > 0)
            {
                usedPeriod += getTimeSpan(parameters, start, LogLastTime);
            }
            return usedPeriod;
        }

        private bool OutputCountList(Parameters parameters)
        {
            // Uses the same column set and order as the usage-time report; with no feature entries
            // no count file is written.
            IEnumerable<int> entries = (from d in changeLicenseList where d.FeatureIndex >= 0 select d.FeatureIndex).Distinct();
            if (entries == null || !entries.Any())
            {
                return true;
            }
            List<int> allFeatures = new List<int>(entries);
            allFeatures.Sort(new CompareFeatureIndex(this.symbols));
            try
            {

                using (StreamWriter sw = new StreamWriter(CountFilePath(parameters.OutputFolderPath), false, Encoding.Unicode))
                {
                    OutputCountListHeader(sw, allFeatures);
                    OutputCountList(sw, allFeatures, parameters);
                }
            }
            catch (IOException ex)
            {
                this.errorMessage = ex.Message;
                return false;
            }
            return true;
        }
        private void TellOutputCountPercentage(int current, int max)
        {
            if (max > 0)
            {
                // Maps progress onto 40-80 %: entry 50 of 200 gives 40 + 2000 / 200 = 50.
                TellProgress(40 + (40 * current) / max);
            }
        }
        private void OutputCountListHeader(StreamWriter sw, List<int> allFeatures)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\"日付\"");
            foreach (int featureIndex in allFeatures)
            {
                string featureName = symbols.GetFeatureDisplay(featureIndex);
                sb.AppendFormat(",\"{0}(平均)\"", featureName);
                sb.AppendFormat(",\"{0}(最大)\"", featureName);
            }
            sw.WriteLine(sb.ToString());
        }
        /// <summary>
        /// Replays the change entries in list order, expected to be time order, into UsedCountData.
        /// When the day changes, it writes one row for each day from the previous entry's day up to
        /// the day before the new one. Days with no entries therefore still get rows carrying the
        /// running counts. ChangeDate runs after every such day, inside the range or not, to
        /// restart the daily peak.
        /// </summary>
        private void OutputCountList(StreamWriter sw, List<int> allFeatures, Parameters parameters)
        {
            UsedCountData countData = new UsedCountData(symbols.FeatureNameList.Count, this.LogLastTime, symbols);
            DateTime currentDate = new DateTime();
            TimeSpan oneDay = new TimeSpan(1, 0, 0, 0);
            int changeNumber = 0;
            foreach (ChangeLicense entry in this.changeLicenseList)
            {
                TellOutputCountPercentage(changeNumber++, this.changeLicenseList.Count);
                DateTime entryDate = entry.Time.Date;
                if (currentDate.Date != entryDate)
                {
                    // The default date has zero ticks, so the first entry only sets currentDate
                    // and writes nothing.
                    if (currentDate.Ticks != 0)
                    {
                        for (DateTime d = currentDate; d < entryDate; d = d + oneDay)
                        {
                            if (parameters.StartDay <= d && parameters.EndDay >= d)
                            {
                                // The day holding the last log time passes LogLastTime's hour to
                                // Output; other days use the overload that passes -1.
                                if (d == this.LogLastTime.Date)
                                {
                                    countData.Output(sw, d, this.LogLastTime.Hour, allFeatures);
                                }
                                else
                                {
                                    countData.Output(sw, d, allFeatures);
                                }
                            }
                            countData.ChangeDate();
                        }
                    }
                    currentDate = entryDate;
                    // Once a day past EndDay is reached, that entry and all later ones are not
                    // added. The closing loop then writes nothing, because currentDate is already
                    // past endDate.
                    if (parameters.EndDay < currentDate)
                    {
                        break;
                    }
                }
                countData.AddEntry(entry);
            }
            // The remaining rows run from the last day handled through LogLastTime's day or
            // EndDay, whichever is earlier, skipping days before StartDay.
            DateTime endDate = this.LogLastTime.Date < parameters.EndDay ? this.LogLastTime.Date : parameters.EndDay;
            for (DateTime d = currentDate; d <= endDate; d = d + oneDay)
            {
                if (parameters.StartDay <= d)
                {
                    if (d == this.LogLastTime.Date)
                    {
                        countData.Output(sw, d, this.LogLastTime.Hour, allFeatures);
                    }
                    else
                    {
                        countData.Output(sw, d, allFeatures);
                    }
                }
                countData.ChangeDate();
            }
        }
        /// <summary>
        /// Stops at the first denial dated after EndDay, so it expects deniedList in time order;
        /// denials before StartDay are skipped.
        /// </summary>
        private List<Denied> GetDeniedInPeriod(Parameters parameters)
        {
            List<Denied> retv = new List<Denied>();
            foreach (Denied d in deniedList)
            {
                DateTime date = d.Time.Date;
                if (date > parameters.EndDay)
                {
                    break;
                }
                if (date >= parameters.StartDay)
                {
                    retv.Add(d);
                }
            }
            return retv;
        }
        private bool OutputDeniedList(Parameters parameters)
        {
            try
            {
                // Unlike the other two reports, this file is created before the period check, so
                // with no denials in the selected days an empty file replaces any earlier one. The
                // columns cover only features denied within the period.
                using (StreamWriter sw = new StreamWriter(DeniedListFilePath(parameters.OutputFolderPath), false, Encoding.Unicode))
                {
                    List<Denied> deniedEntries = GetDeniedInPeriod(parameters);
                    if (deniedEntries != null && deniedEntries.Any())
                    {
                        List<int> featureList = new List<int>((from d in deniedEntries select d.FeatureIndex).Distinct());
                        featureList.Sort(new CompareFeatureIndex(this.symbols));
                        OutputDeniedListHeader(sw, featureList);
                        OutputDeniedList(sw, deniedEntries, featureList);
                    }
                }
            }
            catch (IOException ex)
            {
                this.errorMessage = ex.Message;
                return false;
            }
            return true;
        }
        private void OutputDeniedListHeader(StreamWriter sw, List<int> featureList)
        {
            sw.Write("\"日付\"");
            foreach (int featureIndex in featureList)
            {
                sw.Write(string.Format(",\"{0}\"", symbols.GetFeatureDisplay(featureIndex)));
            }
            sw.WriteLine("");
        }
        private void TellOutputDeniedPercentage(int current, int max)
        {
            if (max > 0)
            {
                // Maps progress onto 80-100 %.
                TellProgress(80 + (20 * current / max));
            }
        }
        /// <summary>
        /// Counts denials per feature for each run of same-day entries and writes a row whenever
        /// the day changes, plus one row for the last day. Days without denials get no row, unlike
        /// in the count report.
        /// </summary>
        private void OutputDeniedList(StreamWriter sw, List<Denied> entries, List<int> featureList)
        {
            Dictionary<int, int> feature2DeniedCount = new Dictionary<int, int>();
            DateTime currentDate = new DateTime();
            int deniedCount = 0;
            foreach (Denied entry in entries)
            {
                TellOutputDeniedPercentage(deniedCount++, entries.Count);
                if (entry.Time.Date != currentDate)
                {
                    if (currentDate.Ticks != 0)
                    {
                        this.OutputDayDenied(sw, currentDate, feature2DeniedCount, featureList);
                        feature2DeniedCount.Clear();
                    }
                    currentDate = entry.Time.Date;
                }
                int c;
                if (feature2DeniedCount.TryGetValue(entry.FeatureIndex, out c))
                {
                    c++;
                }
                else
                {
                    c = 1;
                }
                feature2DeniedCount[entry.FeatureIndex] = c;
            }
            if (feature2DeniedCount.Any())
            {
                this.OutputDayDenied(sw, currentDate, feature2DeniedCount, featureList);
            }
        }

        /// <summary>
        /// Writes the day, then for each column feature its count, or 0 when that feature had no
        /// denial that day.
        /// </summary>
        private void OutputDayDenied(StreamWriter sw, DateTime date, Dictionary<int, int> deniedCount, List<int> featureList)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("\"{0:yyyy/MM/dd}\"", date);
            foreach (int featureIndex in featureList)
            {
                if (!deniedCount.TryGetValue(featureIndex, out int c))
                {
                    c = 0;
                }
                sb.AppendFormat(",\"{0}\"", c);
            }
            sw.WriteLine(sb.ToString());
        }

        internal event ProgressEventHandler Progress;
        internal delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
        private void OnProgress(ProgressEventArgs e)
        {
            if (Progress != null)
            {
                Progress(this, e);
            }
        }
        /// <summary>
        /// Raises Progress only when the value changes, so callers that report the same percentage
        /// many times cause one event.
        /// </summary>
        private void TellProgress(int percentage)
        {
            if (this.percentage != percentage)
            {
                this.OnProgress(new ProgressEventArgs(percentage));
                this.percentage = percentage;
            }
        }
        int percentage;
        /// <summary>
        /// Dumps every change and denial entry, merged in time order, one CSV line each, to the
        /// named file in outputDirPath. The list's capacity equals the combined count, so Capacity
        /// is zero only when both lists are empty; the header is then skipped and the file stays
        /// empty. OrderBy is stable, so at equal times change entries stay ahead of denials.
        /// </summary>
        internal bool OutputIntermediateFile(string outputDirPath, string FileName )
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(Path.Combine(outputDirPath, FileName), false, Encoding.Unicode))
                {
                    List<BaseEntry> entry = new List<BaseEntry>(this.deniedList.Count + this.changeLicenseList.Count);
                    if (entry.Capacity > 0)
                    {
                        sw.WriteLine("日付,時刻,動作,ベンダー,機能,ユーザー名");
                        foreach (ChangeLicense changeEntry in this.changeLicenseList)
                        {
                            entry.Add(changeEntry);
                        }
                        foreach (Denied deniedEntry in this.deniedList)
                        {
                            entry.Add(deniedEntry);
                        }
                        StringBuilder sb = new StringBuilder();
                        foreach (BaseEntry d in entry.OrderBy((n) => n.Time))
                        {
                            sb.Length = 0;
                            sb.AppendFormat("{0:yyyy/MM/dd},{0:HH:mm:ss}", d.Time);
                            // Reset entries reach this line with user and feature index -1.
                            sb.AppendFormat(",{0},{1},{2},{3}", d.actionString(), symbols.GetVendorName(d.VendorIndex), symbols.GetFeatureName(d.FeatureIndex), symbols.SafeGetUserName(d.UserIndex));
                            sw.WriteLine(sb.ToString());
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                this.errorMessage = ex.Message;
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Orders feature indices with the three named features first, in the order BCADNW, BCADNW_PRO,
    /// BCADNW_PT, and all others by String.Compare on their names, which is culture-sensitive.
    /// </summary>
    class CompareFeatureIndex : IComparer<int>
    {
        private Symbols symbols;
        private int NWClassic = -1;
        private int NWPro = -1;
        private int NWPlatinum = -1;
        internal CompareFeatureIndex(Symbols symbols)
        {
            this.symbols = symbols;
            // Each named feature's index is looked up once here. A name that occurs more than once
            // keeps its last index, and an absent name leaves -1.
            for (int i = 0; i < symbols.FeatureNameList.Count; i++)
            {
                switch (symbols.FeatureNameList[i])
                {
                    case "BCADNW":
                        NWClassic = i;
                        continue;
                    case "BCADNW_PRO":
                        NWPro = i;
                        continue;
                    case "BCADNW_PT":
                        NWPlatinum = i;
                        continue;
                }
            }
        }
        public int Compare(int x, int y)
        {
            if (x == y) { return 0; }
            if (x == NWClassic) { return -1; }
            if (y == NWClassic) { return 1; }
            if (x == NWPro) { return -1; }
            if (y == NWPro) { return 1; }
            if (x == NWPlatinum) { return -1; }
            if (y == NWPlatinum) { return 1; }
            // それ以外は機能名でソートする。
            return String.Compare(symbols.GetFeatureName(x), symbols.GetFeatureName(y));
        }
    }
}
