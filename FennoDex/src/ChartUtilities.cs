/*
 * Helpers that style Microsoft Chart controls, choose date-axis label spacing from the visible
 * range, map the aggregation unit to an interval type, and render chart pages to images. Page
 * numbers read from a scroll bar are 1-based (GetPageCount, GetPage), while SetChartTitlePage
 * takes a 0-based page and appends "( n / total )" to each title. GetChartImageStreams scrolls
 * through the requested pages via ChartAxes, saves each as EMF+, then restores the saved scroll
 * position, so the chart ends where it started. SetDefaultProperties only touches chart areas that
 * already exist, so it must run after they are added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.Drawing;

namespace FennoDex
{
    /// <summary>
    /// グラフの自動調整などをするためのクラスです。
    /// </summary>
    internal static class ChartUtilities
    {
        /// <summary>
        /// グラフをクリアします。
        /// </summary>
        /// <param name="chart">クリアするグラフ</param>
        internal static void ClearChart(Chart chart)
        {
            // Removes everything the chart is built from, so it can be rebuilt from nothing;
            // afterwards SetDefaultProperties has no areas to style until new ones are added.
            chart.Series.Clear();
            chart.Legends.Clear();
            chart.ChartAreas.Clear();
            chart.Titles.Clear();
        }

        /// <summary>
        /// グラフを初期化します。グラフの作成後に必ず呼んでください。
        /// </summary>
        /// <param name="chart">グラフ</param>
        internal static void SetDefaultProperties(Chart chart)
        {
            //グラフの文字を綺麗にします。
            chart.AntiAliasing = AntiAliasingStyles.All;
            //エリアごとに

            foreach (var area in chart.ChartAreas)
            {
                //Y軸の補助線の設定
                area.AxisX.MajorGrid.Enabled = false;
                area.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
                area.AxisY.MajorGrid.LineColor = Color.LightGray;
                //外枠の設定
                area.BorderColor = Color.Black;
                area.BorderDashStyle = ChartDashStyle.Solid;

                foreach (var axis in area.Axes)
                {
                    //文字を調節
                    //とにかく必ず表示する設定
                    axis.LabelAutoFitStyle &= ~LabelAutoFitStyles.StaggeredLabels;
                    // Clearing the staggered flag with &= ~ keeps whatever other auto-fit flags
                    // were already set; only the font-grow and font-shrink flags are then added.
                    axis.LabelAutoFitStyle |= LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont;
                }
            }
        }

        /// <summary>
        /// Produces exactly one newline, which SetChartTitlePage relies on: once a page suffix is
        /// appended the title has two, and the second one marks the part to strip on the next call.
        /// </summary>
        internal static string GetHeaderText(ShowResultSettings settings)
        {
            return string.Format(
                    "{0}\n{1:yyyy/MM/dd HH:mm} - {2:yyyy/MM/dd HH:mm}",
                    settings.Feature.Display,
                    settings.Start,
                    settings.End);
        }

        internal static void SetAxisXInterval(Axis axis)
        {
            // Axis bounds are stored as OLE Automation dates, so they are converted back to
            // DateTime before calendar spans are compared.
            DateTime max = DateTime.FromOADate(axis.Maximum);
            DateTime min = DateTime.FromOADate(axis.Minimum);

            axis.LabelStyle.Interval = 1;

            // Thresholds are tried from the shortest span up; e.g. a 20-day range fails the 2-day
            // test but passes the 2-month one, so labels step by one day with format MM/dd, and
            // spans over five years step by 3 months.
            if (min.AddDays(2) >= max)
            {
                //2日間/1時間単位の表示
                axis.LabelStyle.Format = "MM/dd HH:mm";
                axis.LabelStyle.IntervalType = DateTimeIntervalType.Hours;
            }
            else if (min.AddMonths(2) >= max)
            {
                //2か月間/1日単位の表示
                axis.LabelStyle.Format = "MM/dd";
                axis.LabelStyle.IntervalType = DateTimeIntervalType.Days;
            }
            else if (min.AddYears(5) >= max)
            {
                //5年間/1か月単位の表示
                axis.LabelStyle.Format = "yyyy/MM";
                axis.LabelStyle.IntervalType = DateTimeIntervalType.Months;

            }
            else
            {
                //それより長い期間は3ヶ月/3ヶ月単位の表示
                axis.LabelStyle.Format = "yyyy/MM";
                axis.LabelStyle.IntervalType = DateTimeIntervalType.Months;
                axis.LabelStyle.Interval = 3;
            }

            // The axis interval is copied from the label interval so ticks and grid lines fall on
            // the same steps as the labels.
            axis.IntervalType = axis.LabelStyle.IntervalType;
            axis.Interval = axis.LabelStyle.Interval;
        }

        /// <summary>
        /// Maps the aggregation unit to the matching chart interval type; a unit outside the four
        /// cases throws IndexOutOfRangeException.
        /// </summary>
        internal static DateTimeIntervalType GetAxisYIntervalType(ShowResultSettings settings)
        {
            switch (settings.AggUnit)
            {
                case ShowResultSettings.Unit.Day:
                    return DateTimeIntervalType.Days;
                case ShowResultSettings.Unit.Month:
                    return DateTimeIntervalType.Months;
                case ShowResultSettings.Unit.Week:
                    return DateTimeIntervalType.Weeks;
                case ShowResultSettings.Unit.Hour:
                    return DateTimeIntervalType.Hours;
            }
            throw new IndexOutOfRangeException();
        }

        /// <summary>
        /// Only the first series decides: Bar and RangeBar lay categories down the side, so the X
        /// axis runs vertically. A chart with no series gives false.
        /// </summary>
        internal static bool IsXAxisVertical(Chart chart)
        {
            if (0 == chart.Series.Count)
            {
                return false;
            }

            return chart.Series[0].ChartType == SeriesChartType.Bar ||
                chart.Series[0].ChartType == SeriesChartType.RangeBar;
        }

        internal static int GetPageCount(ScrollBar scrollBar)
        {
            // Page count is the scroll range divided by one page, rounded up and at least 1; e.g.
            // Maximum 99 and LargeChange 10 give ceil(100 / 10) = 10.
            return Math.Max((int)Math.Ceiling((scrollBar.Maximum + 1) / (double)scrollBar.LargeChange), 1);
        }

        internal static int GetPage(ScrollBar scrollBar)
        {
            // 1-based page holding the current Value; e.g. Value 10 with LargeChange 10 gives
            // ceil(11 / 10) = 2, and Value 0 gives 1.
            return Math.Max((int)Math.Ceiling((scrollBar.Value + 1) / (double)scrollBar.LargeChange), 1);
        }

        internal static Stream[] GetChartImageStreams(Chart chart, ChartAxes chartAxes, List<int> pages, int pageCount)
        {
            // Sorts the caller's list in place, so pages are rendered in ascending order and the
            // caller is left with the sorted list.
            pages.Sort();

            List<Stream> result = new List<Stream>();
            using (MemoryStream temp = new MemoryStream(18))
            {
                // The scroll position is saved before any page is shown so it can be put back
                // after the loop.
                chartAxes.TargetAxis(chart.ChartAreas[0]);
                int position = chartAxes.Position;

                foreach (int page in pages)
                {
                    // Each page must be scrolled into view before SaveImage, since the image holds
                    // only what the chart currently shows.
                    chartAxes.ScrollChart(chart, page, pageCount);
                    chart.SaveImage(temp, ChartImageFormat.EmfPlus);
                    // The shared buffer is emptied after each copy so the next SaveImage
                    // writes a new image with no tail of a longer one. Each stream in the result is
                    // rewound so it can be read from the beginning.
                    temp.Position = 0;
                    MemoryStream image = new MemoryStream((int)temp.Length);
                    temp.CopyTo(image);
                    temp.SetLength(0);
                    image.Position = 0;
                    result.Add(image);
                }

                // Restoring the position and redrawing returns the chart to the view it had before
                // the export.
                chartAxes.Position = position;
                chartAxes.UpdateChart(chart, pageCount);
            }

            // One stream per requested page, in sorted order; an empty page list gives an empty
            // array, though the position is still saved and restored.
            return result.ToArray();
        }

        /// <summary>
        /// Joins all titles into one line, separated by single spaces with inner newlines turned
        /// into spaces; a chart without titles gives an empty string.
        /// </summary>
        internal static string GetTitleStrings(Chart chart)
        {
            StringBuilder result = new StringBuilder();

            foreach (var title in chart.Titles)
            {
                if (result.Length > 0)
                {
                    result.Append(" ");
                }

                result.Append(title.Text.Replace('\n', ' '));
            }

            return result.ToString();
        }

        internal static void SetChartTitlePage(Chart chart, int page, int pageCount)
        {
            foreach (var title in chart.Titles)
            {
                // A title with exactly two newlines is taken to carry a page suffix from an
                // earlier call, so its last line is dropped before a new one is added; this lets
                // the method be called once per page.
                string baseString =
                    2 == title.Text.Count(c => c == '\n') ?
                    title.Text.Substring(0, title.Text.LastIndexOf('\n')) :
                    title.Text;
                string newTitle = baseString;
                // A negative page leaves the title without a suffix, which removes one added
                // earlier; otherwise page is 0-based, so page 1 of 5 shows as "( 2 / 5 )".
                if (0 <= page)
                {
                    newTitle += string.Format("\n( {0} / {1} )", (page + 1), pageCount);
                }
                title.Text = newTitle;
            }
        }
    }
}
