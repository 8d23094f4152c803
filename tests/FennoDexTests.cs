/*
 * xUnit tests that parse small logs through TestLog into AnalyzedResults and check the
 * aggregations of FeatureResults and the CSV text NWCSV writes from them. Further tests drive the
 * filter and fonts dialogs through controls looked up by name. Others check helpers for dates,
 * chart pages, window placement and saved data. Some tests share outside state: temp files, the
 * clipboard and the current user's registry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using FennoDex;
using Xunit;

namespace Tests
{
    public class FennoDexTests
    {
        /// <summary>
        /// Consecutive midnights. Periods end exclusively, so Dec1 to Dec3 covers two days.
        /// </summary>
        static readonly DateTime Dec1 = new DateTime(2026, 12, 1), Dec2 = new DateTime(2026, 12, 2), Dec3 = new DateTime(2026, 12, 3);

        /// <summary>
        /// TestLog is disposed after parsing; the returned results keep the parsed LicenseLog.
        /// </summary>
        static AnalyzedResults Analyze(params string[] lines)
        {
            using (TestLog log = new TestLog(lines))
            {
                return new AnalyzedResults(log.Parse());
            }
        }

        /// <summary>
        /// Single throws when CAD_PRO is missing or listed twice.
        /// </summary>
        static Feature CadPro(AnalyzedResults results)
        {
            return results.Features.Single(f => f.Name == "CAD_PRO");
        }

        /// <summary>Writes through NWCSV as its Output methods do once the file is chosen.</summary>
        static string WriteCsv(string writer, ShowResultSettings settings, object result)
        {
            // The file is opened by hand and the private writer invoked by reflection. Disposing
            // the NWCSV then writes the rows.
            string path = Path.GetTempFileName();
            using (NWCSV csv = new NWCSV())
            {
                csv.Path = path;
                csv.Open();
                // A misspelt writer name gives a null MethodInfo, so the call fails with
                // NullReferenceException.
                typeof(NWCSV).GetMethod(writer, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(csv, new[] { settings, result });
            }
            // Read in the system code page it was written in; newlines become \n so the
            // expectations hold on any platform.
            string text = File.ReadAllText(path, Encoding.Default).Replace(Environment.NewLine, "\n");
            File.Delete(path);
            return text;
        }

        static string UsageCsv(AnalyzedResults results, DateTime start, DateTime end, ShowResultSettings.Unit unit)
        {
            // Filter stays null, so every user is taken.
            ShowResultSettings settings = new ShowResultSettings { Feature = CadPro(results), Start = start, End = end, AggUnit = unit };
            // The same start, end and unit go into the settings header and into the result.
            return WriteCsv("WriteUsageCSV", settings, results.GetResults(settings.Feature).GetUsageResult(start, end, unit));
        }

        [Fact]
        public void UsageCsvPerUnitWithDenials()
        {
            AnalyzedResults results = Analyze(TestLog.Sample);
            // Day buckets: the first day peaks at two licences out with one denial, the second at
            // one.
            Assert.Equal("\"Date\",\"CAD_PRO\",\"Denied\"\n\"2026/12/01\",\"2\",\"1\"\n\"2026/12/02\",\"1\",\"0\"\n",
                UsageCsv(results, Dec1, Dec3, ShowResultSettings.Unit.Day));
            // Week unit gives one bucket over both days, labelled with ISO year and week.
            Assert.Equal("\"Year\",\"Week\",\"CAD_PRO\",\"Denied\"\n\"2026\",\"49\",\"2\",\"1\"\n",
                UsageCsv(results, Dec1, Dec3, ShowResultSettings.Unit.Week));
            // A noon start still falls in the month's bucket, because GetCurrentBorder rounds down
            // to the month start.
            Assert.Equal("\"Month\",\"CAD_PRO\",\"Denied\"\n\"2026/12\",\"2\",\"1\"\n",
                UsageCsv(results, Dec1.AddHours(12), Dec3, ShowResultSettings.Unit.Month));
            // Start 12:30 rounds down to the 12:00 bucket and end 13:30 adds the 13:00 one, so
            // there are two hour rows; the denial falls in the second.
            Assert.Equal("\"Time\",\"CAD_PRO\",\"Denied\"\n\"12/01 12:00\",\"2\",\"0\"\n\"12/01 13:00\",\"1\",\"1\"\n",
                UsageCsv(results, Dec1.AddHours(12.5), Dec1.AddHours(13.5), ShowResultSettings.Unit.Hour));
        }

        [Fact]
        public void UserCsvsListSpansAndTotals()
        {
            AnalyzedResults results = Analyze(TestLog.Sample);
            ShowResultSettings settings = new ShowResultSettings { Feature = CadPro(results), Start = Dec1, End = Dec3 };
            FeatureResults feature = results.GetResults(settings.Feature);
            // One row per span, users by name. Bob's first span crosses midnight, and carol has no
            // row because empty span lists are dropped.
            Assert.Equal(
                "\"UserName\",\"Start\",\"End\"\n" +
                "\"alice@pc1\",\"2026/12/01 09:10\",\"2026/12/01 12:00\"\n" +
                "\"bob@pc2\",\"2026/12/01 09:20\",\"2026/12/02 01:00\"\n" +
                "\"bob@pc2\",\"2026/12/02 09:00\",\"2026/12/02 10:30\"\n",
                WriteCsv("WriteByUserCSV", settings, feature.GetUsageByUserResult(Dec1, Dec3, null)));
            // Totals list every accepted user, carol with zero. Bob: 09:20 to 01:00 is 15:40, plus
            // 1:30, gives 17:10.
            Assert.Equal(
                "\"UserName\",\"CAD_PRO\"\n\"alice@pc1\",\"02:50:00\"\n\"bob@pc2\",\"17:10:00\"\n\"carol@pc3\",\"00:00:00\"\n",
                WriteCsv("WriteTotalByUserCSV", settings, feature.GetTotalUsageByUserResult(Dec1, Dec3, null)));
        }

        [Fact]
        public void ResultsAreNullWhenTheEndIsNotAfterTheStart()
        {
            // A new Feature matches by vendor and name; its display text is not compared.
            FeatureResults feature = Analyze(TestLog.Sample).GetResults(new Feature("CAD_PRO", "acme", ""));
            // An equal start and end already gives null, not an empty result.
            Assert.Null(feature.GetUsageResult(Dec2, Dec2, ShowResultSettings.Unit.Day));
            Assert.Null(feature.GetUsageByUserResult(Dec2, Dec1, null));
            Assert.Null(feature.GetTotalUsageByUserResult(Dec2, Dec1, null));
        }

        [Fact]
        public void BucketsCarryCountsOverBordersAndResetReleasesAll()
        {
            AnalyzedResults results = Analyze(TestLog.Sample);
            UsageResult cad = results.GetResults(CadPro(results)).GetUsageResult(Dec1.AddHours(22), Dec2.AddHours(3), ShowResultSettings.Unit.Hour);
            // 22:00 is already an hour border, so Start is not moved.
            Assert.Equal(Dec1.AddHours(22), cad.Start);
            // Hours 22, 23, 0, 1, 2. The 01:00 bucket still shows 1 because the count carried in
            // at its start counts, even though the licence is released inside it.
            Assert.Equal(new[] { 1, 1, 1, 1, 0 }, cad.UsageCount);
            UsageResult viewer = results.GetResults(results.Features.Single(f => f.Name == "VIEWER")).GetUsageResult(Dec2.AddHours(7), Dec2.AddHours(10), ShowResultSettings.Unit.Hour);
            // VIEWER is held through 07:00 and 08:00 and released before 09:00, with no denials.
            Assert.Equal(new[] { 1, 1, 0 }, viewer.UsageCount);
            Assert.Equal(new[] { 0, 0, 0 }, viewer.DeniedCount);
        }

        [Fact]
        public void SpansMergeCloseAtLogEndAndAreClipped()
        {
            // Two OUTs nest and close at the second IN (9:00 to 11:00). The IN at 11:30 finds
            // nothing out and is ignored. The OUT at 13:00 is still out at the last line, 15:00.
            AnalyzedResults results = Analyze(
                " 9:00:00 (lmgrd) FlexNet Licensing (v11.16.2.0) started on myhost (linux) (12/1/2026)",
                " 9:00:00 (acme) OUT: \"CAD_PRO\" u@p  ",
                " 9:30:00 (acme) OUT: \"CAD_PRO\" u@p  ",
                "10:00:00 (acme) IN: \"CAD_PRO\" u@p  ",
                "11:00:00 (acme) IN: \"CAD_PRO\" u@p  ",
                "11:30:00 (acme) IN: \"CAD_PRO\" u@p  ",
                "13:00:00 (acme) OUT: \"CAD_PRO\" u@p  ",
                "15:00:00 (acme) TIMESTAMP 12/1/2026");
            FeatureResults feature = results.GetResults(CadPro(results));
            // Clipping at 10:00 cuts the first span to 10:00 to 11:00.
            UsageByUser user = feature.GetUsageByUserResult(Dec1.AddHours(10), Dec2, null).UserUsageSpanList.Single();
            Assert.Equal(new[] { Dec1.AddHours(10), Dec1.AddHours(11), Dec1.AddHours(13), Dec1.AddHours(15) },
                user.SpanList.SelectMany(span => new[] { span.Start, span.End }));
            // From 10:30 to 14:00: half an hour of the first span plus one hour of the second
            // gives 1.5 hours.
            Assert.Equal(TimeSpan.FromHours(1.5), feature.GetTotalUsageByUserResult(Dec1.AddHours(10.5), Dec1.AddHours(14), null).TotalUsageList.Single().Span);
        }

        [Fact]
        public void FilterTypesChooseTheComparedName()
        {
            AnalyzedResults results = Analyze(TestLog.Sample);
            FeatureResults feature = results.GetResults(CadPro(results));
            NWFilter filter = new NWFilter();
            // The lambda runs the query again on each call, so later changes to the filter show.
            Func<string[]> users = () => feature.GetTotalUsageByUserResult(Dec1, Dec3, filter).TotalUsageList.Select(u => u.User.Name).ToArray();
            // A new filter with no names accepts nobody, unlike a null filter, which takes
            // everyone.
            Assert.Empty(users());
            // Each type keeps its own name set; the default type is Full, so only carol matches.
            filter.GetTargetFilter(NWFilter.FilterType.Full).Add("carol@pc3");
            filter.GetTargetFilter(NWFilter.FilterType.User).Add("bob");
            filter.GetTargetFilter(NWFilter.FilterType.PC).Add("pc1");
            Assert.Equal(new[] { "carol@pc3" }, users());
            // Switching type changes both the set used and the part of the name compared.
            filter.Type = NWFilter.FilterType.User;
            Assert.Equal(new[] { "bob@pc2" }, feature.GetUsageByUserResult(Dec1, Dec3, filter).UserUsageSpanList.Select(u => u.User.Name));
            filter.Type = NWFilter.FilterType.PC;
            Assert.Equal(new[] { "alice@pc1" }, users());

            // "solo" has no '@', so its PC name is empty and sorts first in the PC list.
            NWUserLists lists = new NWUserLists(results.Users.Concat(new[] { new User("solo") }).ToArray());
            Assert.Equal(new[] { "alice@pc1", "bob@pc2", "carol@pc3", "solo" }, lists.GetNames(NWFilter.FilterType.Full));
            Assert.Equal(new[] { "alice", "bob", "carol", "solo" }, lists.GetNames(NWFilter.FilterType.User));
            Assert.Equal(new[] { "", "pc1", "pc2", "pc3" }, lists.GetNames(NWFilter.FilterType.PC));
        }

        [Fact]
        public void PropertiesFileNeedsANameAndAProperty()
        {
            string path = Path.GetTempFileName();
            try
            {
                NWUserPropertyManager manager = new NWUserPropertyManager();
                // Quotes are trimmed. alice@pc1 under Full is found by its user part, while
                // bob@pc2 matches the whole name.
                File.WriteAllText(path, "名前,部署,内線\nalice,設計,101\n\"bob@pc2\",\"営業\",\"102\"\n", Encoding.Default);
                Assert.True(manager.Reload(path));
                Assert.Equal(new[] { "部署", "内線" }, manager.Headers);
                Assert.Equal(new[] { "設計", "101" }, manager.GetUserProperty("alice@pc1", NWFilter.FilterType.Full));
                Assert.Equal(new[] { "営業", "102" }, manager.GetUserProperty("bob@pc2", NWFilter.FilterType.Full));
                // PC lookups have no fallback, so an unknown name gives null.
                Assert.Null(manager.GetUserProperty("pc1", NWFilter.FilterType.PC));
                // An empty file, a header with no property, and a header with an empty name column
                // each return false.
                foreach (string invalid in new[] { "", "名前\nalice\n", ",部署\nalice,設計\n" })
                {
                    File.WriteAllText(path, invalid, Encoding.Default);
                    Assert.False(manager.Reload(path));
                }
                // The two headers from the last good file are still there.
                Assert.Equal(2, manager.Headers.Count);
                // A missing file throws instead of returning false.
                Assert.Throws<FileNotFoundException>(() => manager.Reload(path + ".missing"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void FilterDialogKeepsChecksPerTypeAndHandsThemBackOnOk()
        {
            AnalyzedResults results = Analyze(TestLog.Sample);
            NWFilter filter = new NWFilter();
            // The pre-checked Full name shows as checked when the dialog opens.
            filter.GetTargetFilter(NWFilter.FilterType.Full).Add("bob@pc2");
            string properties = Path.GetTempFileName();
            File.WriteAllText(properties, "名前,部署\nalice,設計\n", Encoding.Default);
            try
            {
                using (NWFilterForm form = new NWFilterForm(filter, results.Users))
                {
                    form.Show();
                    // Controls[name] only finds direct children of the form, so these names must
                    // be top-level controls.
                    ListView list = (ListView)form.Controls["listView1"];
                    ComboBox type = (ComboBox)form.Controls["comboBox_type"];
                    Assert.Equal(new[] { "alice@pc1", "bob@pc2", "carol@pc3" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
                    Assert.Equal(new[] { false, true, false }, list.Items.Cast<ListViewItem>().Select(item => item.Checked));
                    // Index 2 lists PC names. The pc3 check and the bob check both survive
                    // switching back and forth.
                    type.SelectedIndex = 2;
                    Assert.Equal(new[] { "pc1", "pc2", "pc3" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
                    list.Items[2].Checked = true;
                    type.SelectedIndex = 0;
                    Assert.True(list.Items[1].Checked);
                    type.SelectedIndex = 2;
                    Assert.True(list.Items[2].Checked);

                    // Checks made before the properties are shown stay, whatever the last run saved.
                    CheckBox showProperties = (CheckBox)form.Controls["checkBox_displayproperties"];
                    // pc2 is checked while properties are hidden, and stays checked when they are
                    // shown.
                    showProperties.Checked = false;
                    list.Items[1].Checked = true;
                    form.Controls["comboBox_propertiesfile"].Text = properties;
                    showProperties.Checked = true;
                    Assert.True(list.Items[1].Checked);
                    // After reload under Full, column 1 holds the first property and alice gets
                    // hers through the user-part fallback.
                    type.SelectedIndex = 0;
                    ((Button)form.Controls["button_reloadpropertiesfile"]).PerformClick();
                    Assert.Equal("部署", list.Columns[1].Text);
                    Assert.Equal("設計", list.Items[0].SubItems[1].Text);
                    // OnKeyDown is protected, so it is invoked by reflection. Ctrl+A selects all
                    // three rows and Ctrl+C copies tab-separated text, with 1 in the check column
                    // for checked rows.
                    MethodInfo keyDown = typeof(CheckedListViewEx).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                    keyDown.Invoke(list, new object[] { new KeyEventArgs(Keys.Control | Keys.A) });
                    Assert.Equal(3, list.SelectedItems.Count);
                    keyDown.Invoke(list, new object[] { new KeyEventArgs(Keys.Control | Keys.C) });
                    Assert.Equal("チェック\tユーザー名@PC名\t部署\n\talice@pc1\t設計\n1\tbob@pc2\n\tcarol@pc3\n", Clipboard.GetText().Replace(Environment.NewLine, "\n"));
                    // Set before OK so the second dialog can show the size was kept.
                    form.Size = new Size(500, 450);

                    ((Button)form.Controls["button_ok"]).PerformClick();
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    form.Close();
                }
                Assert.Equal(NWFilter.FilterType.Full, filter.Type);
                Assert.Equal(new[] { "pc2", "pc3" }, filter.GetTargetFilter(NWFilter.FilterType.PC).OrderBy(name => name));
                Assert.Equal(new[] { "bob@pc2" }, filter.GetTargetFilter(NWFilter.FilterType.Full));

                // The second dialog brings back the size, the properties file and its column.
                using (NWFilterForm form = new NWFilterForm(filter, results.Users))
                {
                    form.Show();
                    ListView list = (ListView)form.Controls["listView1"];
                    Assert.Equal(new Size(500, 450), form.Size);
                    Assert.Equal(properties, form.Controls["comboBox_propertiesfile"].Text);
                    Assert.Equal("設計", list.Items[0].SubItems[1].Text);
                    // Closing without OK leaves the filter's Full set unchanged.
                    list.Items[0].Checked = true;
                    form.Close();
                }
                Assert.Equal(new[] { "bob@pc2" }, filter.GetTargetFilter(NWFilter.FilterType.Full));
            }
            finally
            {
                File.Delete(properties);
            }
        }

        [Fact]
        public void FontsDialogShowsSixRowsAndStoresEachAxisAutoFit()
        {
            ChartFonts fonts = new ChartFonts();
            fonts.TitleFont = new Font(FontFamily.GenericSansSerif, 14);
            fonts.HorizontalAxisTitleFont = fonts.VerticalAxisTitleFont = new Font(FontFamily.GenericSansSerif, 10);
            fonts.HorizontalAxisLabelFont = fonts.VerticalAxisLabelFont = fonts.LegendFont = new Font(FontFamily.GenericSerif, 9);
            using (ChartFontsForm form = new ChartFontsForm(fonts))
            {
                form.Show();
                DataGridView grid = (DataGridView)form.Controls["dataGridView1"];
                // One row per font; row 0 is the title at size 14.
                Assert.Equal(6, grid.Rows.Count);
                Assert.Equal(14f, grid.Rows[0].Cells["column_size"].Value);
                // The horizontal minimum starts at 6, the value SetDefault gives.
                Assert.Equal("6", form.Controls["fontSizeComboBox_horzAxis_minimum"].Text);
                ((CheckBox)form.Controls["checkBox_horizontalLabelAutoFit"]).Checked = false;
                // Unchecking horizontal auto-fit disables only the horizontal size boxes, but
                // their text is still stored on OK.
                Assert.False(form.Controls["fontSizeComboBox_horzAxis_minimum"].Enabled);
                Assert.True(form.Controls["fontSizeComboBox_vertAxis_minimum"].Enabled);
                form.Controls["fontSizeComboBox_horzAxis_minimum"].Text = "7";
                form.Controls["fontSizeComboBox_horzAxis_maximum"].Text = "9";
                form.Controls["fontSizeComboBox_vertAxis_minimum"].Text = "8";
                form.Controls["fontSizeComboBox_vertAxis_maximum"].Text = "12";
                ((Button)form.Controls["button_ok"]).PerformClick();
                form.Close();
            }
            // Horizontal is stored off with 7 to 9 and vertical on with 8 to 12, each axis on its
            // own.
            Assert.Equal(new ChartAutoFitLabel { IsAutoFit = false, Minimum = 7, Maximum = 9 }, fonts.HorizontalAxisLabelAutoFit);
            Assert.Equal(new ChartAutoFitLabel { IsAutoFit = true, Minimum = 8, Maximum = 12 }, fonts.VerticalAxisLabelAutoFit);
        }

        [Fact]
        public void ChartFiguresPagesTitlesAndIntervals()
        {
            // Maximum 99 with LargeChange 25 is expected to give four pages, with Value 30 on page
            // 2.
            HScrollBar bar = new HScrollBar { Maximum = 99, LargeChange = 25, Value = 30 };
            Assert.Equal(4, ChartUtilities.GetPageCount(bar));
            Assert.Equal(2, ChartUtilities.GetPage(bar));
            ShowResultSettings settings = new ShowResultSettings { Feature = new Feature("BCADNW", "acme", "BricsCADLite NW"), Start = Dec1, End = Dec2.AddHours(12.5), AggUnit = ShowResultSettings.Unit.Week };
            // The display name, then start and end as yyyy/MM/dd HH:mm, on two lines.
            Assert.Equal("BricsCADLite NW\n2026/12/01 00:00 - 2026/12/02 12:30", ChartUtilities.GetHeaderText(settings));
            Assert.Equal(System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Weeks, ChartUtilities.GetAxisYIntervalType(settings));
            // A unit outside the enum makes GetAxisYIntervalType throw IndexOutOfRangeException.
            settings.AggUnit = (ShowResultSettings.Unit)9;
            Assert.Throws<IndexOutOfRangeException>(() => ChartUtilities.GetAxisYIntervalType(settings));
        }

        [Fact]
        public void BordersAndIsoWeeks()
        {
            // On a Sunday afternoon the week border is the Monday before and the next one the
            // Monday after; the next hour border is 16:00.
            DateTime sunday = new DateTime(2026, 12, 6, 15, 40, 0);
            Assert.Equal(new DateTime(2026, 11, 30), DateTimeHelper.GetCurrentBorder(sunday, ShowResultSettings.Unit.Week));
            Assert.Equal(new DateTime(2026, 12, 7), DateTimeHelper.GetNextBorder(sunday, ShowResultSettings.Unit.Week));
            Assert.Equal(new DateTime(2027, 1, 1), DateTimeHelper.GetNextBorder(new DateTime(2026, 12, 31), ShowResultSettings.Unit.Month));
            Assert.Equal(sunday.Date.AddHours(16), DateTimeHelper.GetNextBorder(sunday, ShowResultSettings.Unit.Hour));
            int year, week;
            // A Monday at year end can be ISO week 1 of the next year, and the next year's first
            // day can still be week 53.
            DateTimeHelper.GetIso8601YearAndWeekOfYear(new DateTime(2024, 12, 30), out year, out week);
            Assert.Equal(new[] { 2025, 1 }, new[] { year, week });
            DateTimeHelper.GetIso8601YearAndWeekOfYear(new DateTime(2020, 12, 28), out year, out week);
            Assert.Equal(new[] { 2020, 53 }, new[] { year, week });
            DateTimeHelper.GetIso8601YearAndWeekOfYear(new DateTime(2021, 1, 1), out year, out week);
            Assert.Equal(new[] { 2020, 53 }, new[] { year, week });
        }

        [Fact]
        public void FeatureComboOrdersByVendorThenName()
        {
            NWFeatureComboBox combo = new NWFeatureComboBox();
            // Sorted by vendor then name; items show display text, while SelectedFeature gives
            // back the Feature itself.
            combo.SetFeatures(new[] { new Feature("B", "v2", "B"), new Feature("A", "v2", "A 表示"), new Feature("Z", "v1", "Z") });
            Assert.Equal(new[] { "Z", "A 表示", "B" }, combo.Items.Cast<object>().Select(item => item.ToString()));
            combo.SelectedIndex = 1;
            Assert.Equal("A", combo.SelectedFeature.Name);
        }

        [Fact]
        public void WindowsAreMovedIntoTheWorkingArea()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // A rectangle off the top-left is moved to the area's corner with its size kept, and
            // true is returned.
            Rectangle rect = new Rectangle(area.Left - 100, area.Top - 50, 200, 100);
            Assert.True(MultiMonitor.DenkiUIM_AdjustRectMM(ref rect, 1u));
            Assert.Equal(new Rectangle(area.Location, new Size(200, 100)), rect);
            rect.X = area.Right - 150;
            // Overflowing on the right, it is pushed left until flush; a third call finds it
            // inside and returns false.
            Assert.True(MultiMonitor.DenkiUIM_AdjustRectMM(ref rect, 1u));
            Assert.Equal(area.Right - 200, rect.X);
            Assert.False(MultiMonitor.DenkiUIM_AdjustRectMM(ref rect, 1u));
            rect.X = area.Left - 3;
            // With the other flag values the same off-screen rectangle is reported false.
            Assert.False(MultiMonitor.DenkiUIM_AdjustRectMM(ref rect, 2u));
            Assert.False(MultiMonitor.DenkiUIM_AdjustRectMM(ref rect, 0u));
        }

        [Fact]
        public void LastDataRoundTrip()
        {
            // Type and the PC set round-trip through the saved data; other sets load empty.
            NWFilter filter = new NWFilter();
            filter.Type = NWFilter.FilterType.PC;
            filter.GetTargetFilter(NWFilter.FilterType.PC).Add("pc9");
            filter.SaveLastData();
            NWFilter loaded = new NWFilter();
            loaded.LoadLastData();
            Assert.Equal(NWFilter.FilterType.PC, loaded.Type);
            Assert.Equal(new[] { "pc9" }, loaded.GetTargetFilter(NWFilter.FilterType.PC));
            Assert.Empty(loaded.GetTargetFilter(NWFilter.FilterType.Full));

            string name = "Tests";
            // The test's subkey is removed first, so opening without the write flag finds nothing.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Ixvidex\FennoDex\Tests", false);
            using (LastData data = new LastData(name))
            {
                Assert.False(data.IsOpen);
            }
            using (LastData data = new LastData(name, true))
            {
                // After the value w is removed, the rectangle can no longer be read, but the
                // position still returns 10, 20.
                Assert.True(data.SetWindowRectangle(new Rectangle(10, 20, 300, 200)));
                Assert.True(data.RemoveValues("w"));
            }
            using (LastData data = new LastData(name))
            {
                Rectangle rect;
                Assert.False(data.GetWindowRectangle(out rect));
                Point pos;
                Assert.True(data.GetPosition(out pos));
                Assert.Equal(new Point(10, 20), pos);
            }
        }

        [Fact]
        public void LicenceManagerStandInRefuses()
        {
            // Each call is expected to refuse: null names, a zero handle, false results, and an
            // empty name from Next.
            Assert.Null(alfaLMWrapper.LmGetLicenseCaption("FennoDex"));
            string appName;
            IntPtr handle = alfaLMWrapper.LmFindFirstLicense(out appName);
            Assert.Equal(IntPtr.Zero, handle);
            Assert.Null(appName);
            Assert.False(alfaLMWrapper.LmFindNextLicense(handle, out appName));
            Assert.Equal("", appName);
            Assert.False(alfaLMWrapper.LmFindCloseLicense(handle));
            Assert.Null(alfaLMWrapper.LmGetAppNameFromFeatureName("CAD_PRO"));
        }
    }
}
