/*
 * Parses a licence log, named by the first argument or picked in a file dialog, and opens a window
 * that works on it through AnalyzedResults. The window builds one AnalyzedResults in its
 * constructor and shares it with every export. Each export button builds a fresh
 * ShowResultSettings from the current feature, period and unit controls, then hands the settings
 * and the results to one NWCSV output. The filter and fonts dialogs edit objects the form keeps
 * between clicks. An exported filter is only used after its dialog has returned OK once.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using JalteTra;

namespace FennoDex
{
    /// <summary>
    /// FennoDex のダイアログと CSV 出力を、解析したログで使う例です。本来のメインプログラムのうち
    /// それらを呼ぶ部分だけを行い、グラフは作りません。
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms dialogs such as OpenFileDialog need a single-threaded apartment, so Main
        /// is marked STA.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Only the first argument is read. Any others are ignored, and with no argument the
            // path stays null so the dialog below picks it.
            string path = args.Length > 0 ? args[0] : null;
            if (path == null)
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    // The .log entry comes first, so it is the filter the dialog starts with.
                    ofd.Filter = "log files (*.log)|*.log|All files (*.*)|*.*";
                    // Cancelling or closing the dialog ends the process with 1 before anything is
                    // parsed.
                    if (ofd.ShowDialog() != DialogResult.OK)
                        return 1;
                    path = ofd.FileName;
                }
            }

            LicenseLog log = new LicenseLog();
            LogFileParser parser = new LogFileParser();
            // Parse fills the log through ref; on false, ErrorMessage holds the reason shown to
            // the user and the exit code is 1.
            if (!parser.Parse(path, ref log))
            {
                MessageBox.Show(parser.ErrorMessage);
                return 1;
            }
            // Run blocks until the window closes, and 0 is returned whatever the exports did.
            Application.Run(new ExampleForm(log));
            return 0;
        }
    }

    /// <summary>
    /// 機能、期間、集計単位を選び、フィルター、フォント、3 種類の CSV 出力を呼ぶウィンドウです。
    /// </summary>
    class ExampleForm : Form
    {
        /// <summary>
        /// Built once from the log and read by every export, so the log is analysed only once.
        /// </summary>
        AnalyzedResults results;
        NWFeatureComboBox feature = new NWFeatureComboBox();
        DateTimePicker start = new DateTimePicker();
        DateTimePicker end = new DateTimePicker();
        ComboBox unit = new ComboBox();
        /// <summary>
        /// The same NWFilter is reloaded and edited each time the filter dialog opens.
        /// </summary>
        NWFilter filter = new NWFilter();
        // The filter is handed to the exports only once its dialog returned OK.
        bool filterSet;
        /// <summary>
        /// Edited in place by ChartFontsForm; this window draws no chart, so the fonts are only
        /// edited.
        /// </summary>
        ChartFonts fonts = new ChartFonts();

        internal ExampleForm(LicenseLog log)
        {
            results = new AnalyzedResults(log);
            Text = "FennoDex";
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            feature.DropDownStyle = ComboBoxStyle.DropDownList;
            // With no features in the log nothing is selected.
            feature.SetFeatures(results.Features);
            if (feature.Items.Count > 0)
                feature.SelectedIndex = 0;

            // The pickers start at the log's first and last day.
            start.Format = end.Format = DateTimePickerFormat.Custom;
            start.CustomFormat = end.CustomFormat = "yyyy/MM/dd";
            // Earliest time over the change and denied lists, or LogLastTime when both are empty,
            // cut to midnight: a first entry at 09:10 gives 00:00 of that day.
            start.Value = log.ChangeLicenseList.Select(entry => entry.Time)
                .Concat(log.DeniedList.Select(entry => entry.Time))
                .DefaultIfEmpty(log.LogLastTime).Min().Date;
            // Only the date is kept; Settings adds one day so the last day is included.
            end.Value = log.LogLastTime.Date;

            unit.DropDownStyle = ComboBoxStyle.DropDownList;
            // The enum values are boxed into the items, which lets Settings cast SelectedItem
            // straight back to Unit.
            unit.Items.AddRange(Enum.GetValues(typeof(ShowResultSettings.Unit)).Cast<object>().ToArray());
            unit.SelectedItem = ShowResultSettings.Unit.Day;

            // Mono cannot build the chart the fonts would come from, so they start as this
            // window's font.
            fonts.TitleFont = fonts.HorizontalAxisTitleFont = fonts.HorizontalAxisLabelFont = Font;
            fonts.VerticalAxisTitleFont = fonts.VerticalAxisLabelFont = fonts.LegendFont = Font;

            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.AutoSize = true;
            panel.FlowDirection = FlowDirection.TopDown;
            panel.Controls.Add(new Label { Text = "機能", AutoSize = true });
            panel.Controls.Add(feature);
            panel.Controls.Add(new Label { Text = "期間", AutoSize = true });
            panel.Controls.Add(start);
            panel.Controls.Add(end);
            panel.Controls.Add(new Label { Text = "集計単位", AutoSize = true });
            panel.Controls.Add(unit);
            AddButton(panel, "ユーザー フィルター...", ShowFilter);
            AddButton(panel, "グラフのフォント...", ShowFonts);
            // Each lambda reads Settings only when clicked, so the controls' values at that moment
            // are exported.
            AddButton(panel, "使用数の推移を CSV 出力...", () => Export(csv => csv.OutputUsageCSV(Settings, results)));
            AddButton(panel, "ユーザー毎の使用期間を CSV 出力...", () => Export(csv => csv.OutputByUserCSV(Settings, results)));
            AddButton(panel, "ユーザー毎の使用時間を CSV 出力...", () => Export(csv => csv.OutputTotalByUserCSV(Settings, results)));
            Controls.Add(panel);
        }

        /// <summary>
        /// Wraps the action in a Click handler and adds an auto-sized button to parent.
        /// </summary>
        static void AddButton(Control parent, string text, Action click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += (sender, e) => click();
            parent.Controls.Add(button);
        }

        /// <summary>
        /// The period covers both picked days.
        /// </summary>
        ShowResultSettings Settings
        {
            get
            {
                // A new object on each read. With both pickers on the same day D, the period is D
                // 00:00 to D+1 00:00, one whole day, because End is exclusive.
                return new ShowResultSettings
                {
                    Feature = feature.SelectedFeature,
                    Start = start.Value.Date,
                    End = end.Value.Date.AddDays(1),
                    AggUnit = (ShowResultSettings.Unit)unit.SelectedItem,
                    Filter = filterSet ? filter : null,
                };
            }
        }

        /// <summary>
        /// NWCSV writes its rows out when it is disposed.
        /// </summary>
        void Export(Action<NWCSV> output)
        {
            // The form is passed as owner. The using makes Dispose run even if the output throws.
            using (NWCSV csv = new NWCSV(this))
            {
                output(csv);
            }
        }

        void ShowFilter()
        {
            // The saved filter is reloaded before the dialog opens, so the dialog starts from the
            // last saved choices.
            filter.LoadLastData();
            using (NWFilterForm form = new NWFilterForm(filter, results.Users))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Saving and filterSet happen only on OK. A cancel leaves filterSet as it was,
                    // so exports go on without a filter until the first OK.
                    filter.SaveLastData();
                    filterSet = true;
                }
            }
        }

        void ShowFonts()
        {
            using (ChartFontsForm form = new ChartFontsForm(fonts))
            {
                // The result is not read; the tests show ChartFontsForm storing into the fonts
                // object itself on OK.
                form.ShowDialog(this);
            }
        }
    }
}
