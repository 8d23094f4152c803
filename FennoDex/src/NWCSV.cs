/*
 * Writes license-usage results to CSV files that the user picks in a save dialog. Each Output
 * method runs SelectPath, then Open, then a Write method that emits one header row followed by one
 * row per period, user span or user total. The overloads that take AnalyzedResults first compute
 * that result from the settings' feature, range, unit or filter. The StreamWriter stays open until
 * Dispose or the next Open, so text still in its buffer reaches the file only when the instance is
 * disposed. Each field is wrapped in double quotes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace FennoDex
{
    /// <summary>
    /// CSV ファイル出力用クラス
    /// </summary>
    class NWCSV : IDisposable
    {
        /// <summary>
        /// ファイルストリーム
        /// </summary>
        StreamWriter sw = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal NWCSV() { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親フィンドウ</param>
        internal NWCSV(IWin32Window parent)
        {
            // Parent is used only as the owner window of the save dialog in SelectPath; the
            // parameterless constructor leaves it unset.
            Parent = parent;
        }

        /// <summary>
        /// 親フォーム
        /// </summary>
        internal IWin32Window Parent
        {
            get;
            set;
        }

        /// <summary>
        /// 出力ファイルパス
        /// </summary>
        internal string Path
        {
            get;
            set;
        }

        /// <summary>
        /// 出力するファイルを選択します
        /// </summary>
        /// <param name="title">ファイル選択ウィンドウのタイトル</param>
        /// <returns>ファイルを選択した場合は true を返します</returns>
        internal bool SelectPath(string title)
        {
            // The dialog is disposed as soon as the choice is made. Path is reset to null when the
            // dialog is cancelled, so a later Open does nothing instead of reusing an earlier
            // file.
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.DefaultExt = "csv";
                sfd.Title = title;
                sfd.Filter = Properties.Resources.SelectCSVFilter;

                if (sfd.ShowDialog(Parent) == System.Windows.Forms.DialogResult.OK)
                {
                    Path = sfd.FileName;
                    return true;
                }
                else
                {
                    Path = null;
                    return false;
                }
            }
        }

        /// <summary>
        /// 出力するファイルを開きます
        /// </summary>
        internal void Open()
        {
            // With no path, Open returns at once and any writer from an earlier Open stays in
            // place.
            if (string.IsNullOrEmpty(Path))
                return;

            // Disposing the earlier writer flushes its remaining text to its own file before sw is
            // replaced. Passing false as the append argument creates the file or truncates an
            // existing one.
            if (sw != null)
                sw.Dispose();
            sw = new StreamWriter(Path, false, Encoding.Default);
        }

        /// <summary>
        /// Writes each element wrapped in quotes and separated by commas, so { a, b } becomes
        /// "a","b". It returns false only when no file is open or args is null. An empty sequence,
        /// or one whose first element is null, writes nothing but still returns true.
        /// </summary>
        internal bool writeLine(IEnumerable<string> args)
        {
            if (sw == null || args == null)
                return false;

            string element = args.FirstOrDefault();
            if (element != null)
            {
                sw.Write("\"{0}\"", element);
                foreach (string el in args.Skip(1))
                    sw.Write(",\"{0}\"", el);
                sw.WriteLine();
            }
            return true;
        }

        /// <summary>
        /// Writes an already formatted row unchanged and returns false only for a null line. It
        /// relies on Open having created sw.
        /// </summary>
        internal bool writeLine(string line)
        {
            if (line == null)
                return false;

            sw.WriteLine(line);
            return true;
        }

        /// <summary>
        /// Builds the header row for the aggregation unit. Week has four columns because CSVTime
        /// writes year and week as two fields. An unknown unit gives an empty string, which
        /// writeLine writes as a blank line.
        /// </summary>
        private string UsageCSVHeader(ShowResultSettings.Unit unit, string featureName)
        {
            switch (unit)
            {
                case ShowResultSettings.Unit.Month:
                    return string.Format("\"{0}\",\"{1}\",\"{2}\"",
                        "Month", featureName, "Denied");
                case ShowResultSettings.Unit.Week:
                    return string.Format(
                        "\"{0}\",\"{1}\",\"{2}\",\"{3}\"",
                        "Year", "Week", featureName, "Denied");
                case ShowResultSettings.Unit.Day:
                    return string.Format("\"{0}\",\"{1}\",\"{2}\"",
                        "Date", featureName, "Denied");
                case ShowResultSettings.Unit.Hour:
                    return string.Format("\"{0}\",\"{1}\",\"{2}\"",
                        "Time", featureName, "Denied");
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Formats the start of one period as the text of the first column, or of the first two
        /// columns for Week.
        /// </summary>
        private string CSVTime(DateTime time, ShowResultSettings.Unit unit)
        {
            switch (unit)
            {
                case ShowResultSettings.Unit.Month:
                    return string.Format("{0:yyyy/MM}", time);
                case ShowResultSettings.Unit.Week:
                    int year, week;
                    DateTimeHelper.GetIso8601YearAndWeekOfYear(time, out year, out week);
                    // The inner "," splits the value into two fields once the caller wraps it in
                    // quotes. For example, year 2021 and week 3 give 2021","03, which the row
                    // template turns into "2021","03", matching the Year and Week headers.
                    return string.Format("{0:D4}\",\"{1:D2}", year, week);
                case ShowResultSettings.Unit.Day:
                    return string.Format("{0:yyyy/MM/dd}", time);
                case ShowResultSettings.Unit.Hour:
                    // The Hour label has no year, so rows from the same day and time in different
                    // years look the same.
                    return string.Format("{0:MM/dd HH:mm}", time);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Row i pairs UsageCount[i] and DeniedCount[i] with the label of the i-th period after
        /// result.Start.
        /// </summary>
        private void WriteUsageCSV(ShowResultSettings settings, UsageResult result)
        {
            //見出し行
            writeLine(UsageCSVHeader(settings.AggUnit, settings.Feature.Name));

            DateTime start = result.Start;
            // Only indexes present in both lists are written. With 12 usage counts and 11 denied
            // counts, 11 rows are written.
            int cnt = Math.Min(result.UsageCount.Count, result.DeniedCount.Count);
            for (int i = 0; i < cnt; ++i)
            {
                writeLine(string.Format(
                    "\"{0}\",\"{1}\",\"{2}\"",
                    CSVTime(start, settings.AggUnit),
                    result.UsageCount[i],
                    result.DeniedCount[i]));
                // Each label comes from stepping start forward one period per row, so the rows are
                // taken to be consecutive periods.
                start = DateTimeHelper.GetNextBorder(start, settings.AggUnit);
            }
        }

        /// <summary>
        /// ライセンスの変化の集計結果を CSV ファイルに出力します
        /// </summary>
        /// <param name="settings">グラフ作成時に指定した条件</param>
        /// <param name="result">ライセンスの変化の集計結果</param>
        internal void OutputUsageCSV(ShowResultSettings settings, UsageResult result)
        {
            // If the dialog is cancelled, nothing is opened or written.
            if (SelectPath(Properties.Resources.OutputChangeOverTimeCSVTitle))
            {
                Open();
                WriteUsageCSV(settings, result);
            }
        }

        /// <summary>
        /// ライセンスの変化の集計結果を CSV ファイルに出力します
        /// </summary>
        /// <param name="settings">グラフ作成時に指定した条件</param>
        /// <param name="results">ライセンス利用ログ解析結果</param>
        internal void OutputUsageCSV(ShowResultSettings settings, AnalyzedResults results)
        {
            if (SelectPath(Properties.Resources.OutputChangeOverTimeCSVTitle))
            {
                Open();
                // The result is computed here from the settings' feature, start, end and unit. A
                // null result writes nothing.
                UsageResult result = results
                    .GetResults(settings.Feature)
                    .GetUsageResult(settings.Start, settings.End, settings.AggUnit);
                if (result == null)
                    return;

                WriteUsageCSV(settings, result);
            }
        }

        /// <summary>
        /// Writes one row per usage span of each user, with start and end formatted as yyyy/MM/dd
        /// HH:mm.
        /// </summary>
        private void WriteByUserCSV(ShowResultSettings settings, UsageByUserResult result)
        {
            //見出し行
            writeLine(string.Format("\"{0}\",\"{1}\",\"{2}\"",
                "UserName", "Start", "End"));

            foreach (UsageByUser user in result.UserUsageSpanList)
            {
                foreach (DateTimeSpan span in user.SpanList)
                {
                    // Writes through sw directly, with the same quoting that writeLine(string)
                    // would give.
                    sw.WriteLine(string.Format(
                        "\"{0}\",\"{1:yyyy/MM/dd HH:mm}\",\"{2:yyyy/MM/dd HH:mm}\"",
                        user.User.Name,
                        span.Start,
                        span.End));
                }
            }
        }

        /// <summary>
        /// ライセンスの変化のユーザ集計結果を CSV ファイルに出力します
        /// </summary>
        /// <param name="settings">グラフ作成時に指定した条件</param>
        /// <param name="result">ライセンスの変化の集計結果</param>
        internal void OutputByUserCSV(ShowResultSettings settings, UsageByUserResult result)
        {
            if (SelectPath(Properties.Resources.OutputByUserCSVTitle))
            {
                Open();
                WriteByUserCSV(settings, result);
            }
        }

        /// <summary>
        /// ライセンスの変化のユーザ集計結果を CSV ファイルに出力します
        /// </summary>
        /// <param name="settings">グラフ作成時に指定した条件</param>
        /// <param name="results">ライセンス利用ログ解析結果</param>
        internal void OutputByUserCSV(ShowResultSettings settings, AnalyzedResults results)
        {
            if (SelectPath(Properties.Resources.OutputByUserCSVTitle))
            {
                Open();
                // Unlike the usage overload, this result is chosen by the settings' user filter
                // instead of the aggregation unit.
                UsageByUserResult result = results
                    .GetResults(settings.Feature)
                    .GetUsageByUserResult(settings.Start, settings.End, settings.Filter);
                if (result == null)
                    return;

                WriteByUserCSV(settings, result);
            }
        }

        /// <summary>
        /// ライセンスの変化のユーザ集計結果を CSV ファイルに出力します
        /// </summary>
        /// <param name="settings">グラフ作成時に指定した条件</param>
        /// <param name="result">ライセンスの変化の集計結果</param>
        internal void WriteTotalByUserCSV(ShowResultSettings settings, TotalUsageByUserResult result)
        {
            //見出し行
            writeLine(string.Format("\"{0}\",\"{1}\"",
                "UserName", settings.Feature.Name));

            // Writes one row per user with the total time as hours:minutes:seconds.
            foreach (UserTotalUsage user in result.TotalUsageList)
            {
                // Hours come from the whole span, so days are folded into them. A span of 1 day
                // 2:05:07 has TotalHours 26.085…, which floors to 26 and gives 26:05:07.
                writeLine(string.Format("\"{0}\",\"{1:00}:{2:00}:{3:00}\"",
                    user.User.Name,
                    Math.Floor(user.Span.TotalHours),
                    user.Span.Minutes,
                    user.Span.Seconds));
            }
        }

        /// <summary>
        /// ライセンスのユーザ毎利用時間の集計結果を CSV ファイルに出力します
        /// </summary>
        /// <param name="settings">グラフ作成時に指定した条件</param>
        /// <param name="result">ライセンスの変化の集計結果</param>
        internal void OutputTotalByUserCSV(ShowResultSettings settings, TotalUsageByUserResult result)
        {
            if (SelectPath(Properties.Resources.OutputByUserCSVTitle))
            {
                Open();
                WriteTotalByUserCSV(settings, result);
            }
        }

        /// <summary>
        /// ライセンスのユーザ毎利用時間の集計結果を CSV ファイルに出力します
        /// </summary>
        /// <param name="settings">グラフ作成時に指定した条件</param>
        /// <param name="results">ライセンス利用ログ解析結果</param>
        internal void OutputTotalByUserCSV(ShowResultSettings settings, AnalyzedResults results)
        {
            if (SelectPath(Properties.Resources.OutputByUserCSVTitle))
            {
                Open();
                TotalUsageByUserResult result = results
                    .GetResults(settings.Feature)
                    .GetTotalUsageByUserResult(settings.Start, settings.End, settings.Filter);
                if (result == null)
                    return;

                WriteTotalByUserCSV(settings, result);
            }
        }

        // IDisposable

        private bool disposedValue = false;

        /// <summary>
        /// The disposedValue flag makes repeated calls harmless. The writer is disposed only on the
        /// explicit path, and is then set to null so the write methods see that no file is open.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing && sw != null)
                {
                    sw.Dispose();
                    sw = null;
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// Finalization leaves the writer alone, since its stream may already be finalized.
        /// </summary>
        ~NWCSV()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // The writer has already been released here, so the finalizer does not need to run.
            GC.SuppressFinalize(this);
        }
    }
}
