using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace FennoDex
{
	#region ChartAutoFitLabel (構造体)

	/// <summary>
	/// 軸ラベルのフォントサイズの自動調整の設定です。
	/// </summary>
	internal struct ChartAutoFitLabel
	{
		/// <summary>
		/// 自動調整するかどうかを取得/設定します。
		/// </summary>
		internal bool IsAutoFit { get; set; }

		/// <summary>
		/// 最小のフォントサイズを取得/設定します。
		/// </summary>
		internal int Minimum { get; set; }

		/// <summary>
		/// 最大のフォントサイズを取得/設定します。
		/// </summary>
		internal int Maximum { get; set; }
	}

	#endregion

	#region ChartFonts (クラス)

	/// <summary>
	/// グラフのフォント群です。null のフォントはグラフの既定を使います。
	/// </summary>
	internal class ChartFonts
	{
		internal ChartFonts()
		{
			SetDefault();
		}

		internal Font TitleFont { get; set; }

		internal Font HorizontalAxisTitleFont { get; set; }

		internal Font HorizontalAxisLabelFont { get; set; }

		internal Font VerticalAxisTitleFont { get; set; }

		internal Font VerticalAxisLabelFont { get; set; }

		internal Font LegendFont { get; set; }

		internal ChartAutoFitLabel HorizontalAxisLabelAutoFit { get; set; }

		internal ChartAutoFitLabel VerticalAxisLabelAutoFit { get; set; }

		/// <summary>
		/// Clears the fonts and sets both auto-fits to the chart's defaults: on, from 6 to 10.
		/// </summary>
		internal void SetDefault()
		{
			TitleFont = null;
			HorizontalAxisTitleFont = null;
			HorizontalAxisLabelFont = null;
			VerticalAxisTitleFont = null;
			VerticalAxisLabelFont = null;
			LegendFont = null;

			ChartAutoFitLabel autoFit = new ChartAutoFitLabel();
			autoFit.IsAutoFit = true;
			autoFit.Minimum = 6;
			autoFit.Maximum = 10;
			HorizontalAxisLabelAutoFit = autoFit;
			VerticalAxisLabelAutoFit = autoFit;
		}

		/// <summary>
		/// Fills each font that is still null from the chart's first title, first area's axes and
		/// first legend.
		/// </summary>
		internal void ComplementFromChart(Chart chart)
		{
			if(chart.Titles.Count > 0)
			{
				TitleFont ??= chart.Titles[0].Font;
			}

			if(chart.ChartAreas.Count > 0)
			{
				ChartArea area = chart.ChartAreas[0];
				HorizontalAxisTitleFont ??= area.AxisX.TitleFont;
				HorizontalAxisLabelFont ??= area.AxisX.LabelStyle.Font;
				VerticalAxisTitleFont ??= area.AxisY.TitleFont;
				VerticalAxisLabelFont ??= area.AxisY.LabelStyle.Font;
			}

			if(chart.Legends.Count > 0)
			{
				LegendFont ??= chart.Legends[0].Font;
			}
		}
	}

	#endregion
}
