using System.Windows.Forms.DataVisualization.Charting;

namespace FennoDex
{
    /// <summary>
    /// グラフの軸をページ単位で表示するためのクラスです。
    /// </summary>
    internal class ChartAxes
    {
        private Axis axis;

        /// <summary>
        /// 表示しているページ (0 始まり)
        /// </summary>
        internal int Position { get; set; }

        /// <summary>
        /// ページ送りする軸 (エリアの X 軸) を決めます。
        /// </summary>
        internal void TargetAxis(ChartArea area)
        {
            axis = area.AxisX;
        }

        /// <summary>
        /// 指定したページを表示します。
        /// </summary>
        internal void ScrollChart(Chart chart, int page, int pageCount)
        {
            Position = page;
            UpdateChart(chart, pageCount);
        }

        /// <summary>
        /// Shows page Position of pageCount equal parts of the axis and puts the page into the
        /// titles; a single page shows the whole axis without a page suffix.
        /// </summary>
        internal void UpdateChart(Chart chart, int pageCount)
        {
            double width = (axis.Maximum - axis.Minimum) / pageCount;
            axis.ScaleView.Zoom(axis.Minimum + width * Position, axis.Minimum + width * (Position + 1));
            ChartUtilities.SetChartTitlePage(chart, 1 < pageCount ? Position : -1, pageCount);
        }
    }
}
