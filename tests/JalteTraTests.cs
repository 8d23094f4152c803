/*
 * Exercises the JalteTra log analyzer end to end through two entry points: Program.Main with
 * command-line switches, and the window path that parses a log with LogFileParser and passes the
 * result to LicenseLog.OutputLog. Each test builds a TestLog in its own temp folder, runs the
 * code, and compares the UTF-16 CSV files it writes. Newlines are normalised to "\r\n" before
 * exact comparisons. The expected durations are traced from the log lines, so changing a sample
 * line changes several assertions.
 */
using System;
using System.IO;
using JalteTra;
using Xunit;

namespace Tests
{
    public class JalteTraTests
    {
        /// <summary>
        /// Dec1 and Dec2 are the two days the Sample log covers; a one-day period passes the same
        /// date as both start and end.
        /// </summary>
        static readonly DateTime Dec1 = new DateTime(2026, 12, 1), Dec2 = new DateTime(2026, 12, 2);

        /// <summary>Form2.AnalyzeLog's join: parse, then the three reports over the period.</summary>
        static void Analyze(TestLog log, DateTime start, DateTime end)
        {
            LicenseLog licenseLog = log.Parse();
            Assert.True(licenseLog.OutputLog(new Parameters { LogPath = log.LogPath, OutputFolderPath = log.Dir, StartDay = start, EndDay = end }));
        }

        [Fact]
        public void CommandLineWritesEventListAndReports()
        {
            using (TestLog log = new TestLog(TestLog.Sample))
            {
                // Switch names are matched whatever their case or leading "-" or "/", and a quoted
                // folder is accepted; /intFile names the event list written beside the reports.
                Assert.Equal(0, Program.Main(new[] { "-INPUT", log.LogPath, "/outdir", "\"" + log.Dir + "\"", "/intFile", "events.csv" }));
                string[] events = log.Read("events.csv").Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                // The header plus twelve events: the first "Server started" line yields no row,
                // which is why the 08:00 RESET sits at index 10.
                Assert.Equal(13, events.Length);
                Assert.Equal("2026/12/02,08:00:00,RESET,acme,,", events[10]);
                Assert.Contains("\"2026/12/02\",\"1.00\",\"1\",\"1.00\",\"1\"", log.Read("使用数.csv"));
                // 17:10:00 is 09:20 on Dec1 to 01:00 on Dec2 (15:40) plus 09:00 to 10:30 on Dec2
                // (01:30).
                Assert.Contains("\"bob@pc2\",\"17:10:00\",\"00:00:00\"", log.Read("ユーザー毎使用時間.csv"));
                Assert.True(File.Exists(Path.Combine(log.Dir, "拒否数.csv")));
            }
            // An IN whose OUT is in an earlier log counts from the log's first day; a second IN adds nothing.
            using (TestLog log = new TestLog(" 9:00:00 (vend) TIMESTAMP 3/5/2026", " 9:30:00 (vend) IN: \"SOLVER\" dave@ws1  ",
                "10:00:00 (vend) OUT: \"SOLVER\" erin@ws2  ", "11:00:00 (vend) IN: \"SOLVER\" erin@ws2  ",
                "12:00:00 (vend) IN: \"SOLVER\" erin@ws2  "))
            {
                Assert.Equal(0, Program.Main(new[] { "/input", log.LogPath, "/outdir", log.Dir }));
                // dave's lone IN gives 00:00 to 09:30 on 3/5; erin's 10:00 OUT and 11:00 IN give
                // 01:00, and her 12:00 IN stays unmatched.
                Assert.Contains("\"dave@ws1\",\"09:30:00\"" + Environment.NewLine + "\"erin@ws2\",\"01:00:00\"", log.Read("ユーザー毎使用時間.csv"));
            }
        }

        [Fact]
        public void CommandLineWithoutSwitchesPrintsErrorsAndFails()
        {
            TextWriter error = Console.Error;
            StringWriter captured = new StringWriter();
            Console.SetError(captured);
            try
            {
                // "/input" with no value leaves both paths unset, so both errors are printed and
                // Main returns 1.
                Assert.Equal(1, Program.Main(new[] { "/input" }));
            }
            finally
            {
                Console.SetError(error);
            }
            // The expected text ends each message with a bare "\n".
            Assert.Equal(JalteTra.Properties.Resources.ErrorNoInput + "\n" + JalteTra.Properties.Resources.ErrorNoOutDir + "\n", captured.ToString());
        }

        [Fact]
        public void CommandLineReportsUnreadableLog()
        {
            TextWriter error = Console.Error;
            Console.SetError(new StringWriter());
            try
            {
                // A missing log file makes Main return 1; the error output is discarded here.
                Assert.Equal(1, Program.Main(new[] { "/input", "/nonexistent/lmgrd.log", "/outdir", Path.GetTempPath() }));
            }
            finally
            {
                Console.SetError(error);
            }
        }

        [Fact]
        public void WindowAnalysisWritesThreeReports()
        {
            using (TestLog log = new TestLog(TestLog.Sample))
            {
                Analyze(log, Dec1, Dec2);
                // carol's VIEWER 08:30:00 runs from her 23:30 OUT to acme's 08:00 restart on Dec2,
                // which closes her open span; alice's 02:50:00 equals 09:10 to 12:00 across her
                // two OUTs and two INs. Rows keep the code's own order, not alphabetical order.
                Assert.Equal(
                    "ユーザー名,\"CAD_PRO\",\"VIEWER\"\r\n" +
                    "\"carol@pc3\",\"00:00:00\",\"08:30:00\"\r\n" +
                    "\"alice@pc1\",\"02:50:00\",\"00:00:00\"\r\n" +
                    "\"bob@pc2\",\"17:10:00\",\"00:00:00\"\r\n",
                    log.Read("ユーザー毎使用時間.csv").Replace(Environment.NewLine, "\r\n"));
                Assert.Equal(
                    "\"日付\",\"CAD_PRO(平均)\",\"CAD_PRO(最大)\",\"VIEWER(平均)\",\"VIEWER(最大)\"\r\n" +
                    "\"2026/12/01\",\"1.27\",\"2\",\"1.00\",\"1\"\r\n" +
                    "\"2026/12/02\",\"1.00\",\"1\",\"1.00\",\"1\"\r\n",
                    log.Read("使用数.csv").Replace(Environment.NewLine, "\r\n"));
                // Only Dec1 has denials, one per feature, so Dec2 gets no row.
                Assert.Equal(
                    "\"日付\",\"CAD_PRO\",\"VIEWER\"\r\n" +
                    "\"2026/12/01\",\"1\",\"1\"\r\n",
                    log.Read("拒否数.csv").Replace(Environment.NewLine, "\r\n"));
            }
        }

        [Fact]
        public void DatesFollowStartLineTimestampAndMidnight()
        {
            // The start line sets 3/30. The 00:30 line is earlier on the clock than 23:00, so it
            // moves to 3/31. The TIMESTAMP line then sets 4/5 outright, which LogLastTime
            // reflects.
            using (TestLog log = new TestLog(
                "22:00:00 (lmgrd) FlexNet Licensing (v11.16.2.0) started on myhost (linux) (3/30/2026)",
                "23:00:00 (acme) OUT: \"A\" u@p  ",
                " 0:30:00 (acme) IN: \"A\" u@p  ",
                " 1:00:00 (acme) TIMESTAMP 4/5/2026",
                " 2:00:00 (acme) OUT: \"A\" u@p  "))
            {
                LicenseLog licenseLog = log.Parse();
                Assert.Equal(new DateTime(2026, 4, 5, 2, 0, 0), licenseLog.LogLastTime);
                Assert.True(licenseLog.OutputIntermediateFile(log.Dir, "events.csv"));
                Assert.Equal(
                    "日付,時刻,動作,ベンダー,機能,ユーザー名\r\n" +
                    "2026/03/30,23:00:00,OUT,acme,A,u@p\r\n" +
                    "2026/03/31,00:30:00,IN,acme,A,u@p\r\n" +
                    "2026/04/05,02:00:00,OUT,acme,A,u@p\r\n",
                    log.Read("events.csv").Replace(Environment.NewLine, "\r\n"));
            }
        }

        [Fact]
        public void UserNamesAreCutBeforeTrailingFields()
        {
            // A user name may contain a space, and the parenthesised reason after a DENIED user is
            // cut off; the OUT line has no trailing spaces and still parses.
            using (TestLog log = new TestLog(
                " 9:00:00 (lmgrd) FlexNet Licensing (v11.16.2.0) started on myhost (linux) (12/1/2026)",
                " 9:05:00 (acme) DENIED: \"A\" first last@pc  (Licensed number of users already reached. (-4,342))",
                " 9:06:00 (acme) OUT: \"A\" u@p"))
            {
                Assert.True(log.Parse().OutputIntermediateFile(log.Dir, "events.csv"));
                string events = log.Read("events.csv");
                Assert.Contains(",DENIED,acme,A,first last@pc" + Environment.NewLine, events);
                Assert.Contains(",OUT,acme,A,u@p" + Environment.NewLine, events);
            }
        }

        [Fact]
        public void ResetClosesOpenSpansOfItsVendorOnly()
        {
            // acme's 10:00 "Server started" line closes u@p's A span at 01:00:00, while B under
            // vendor "other" runs on to its 12:00 IN for 03:00:00.
            using (TestLog log = new TestLog(
                " 9:00:00 (lmgrd) FlexNet Licensing (v11.16.2.0) started on myhost (linux) (12/1/2026)",
                " 9:00:00 (acme) OUT: \"A\" u@p  ",
                " 9:00:00 (other) OUT: \"B\" u@p  ",
                "10:00:00 (acme) Server started on myhost for:\tA",
                "11:00:00 (acme) IN: \"A\" u@p  ",
                "12:00:00 (other) IN: \"B\" u@p  "))
            {
                Analyze(log, Dec1, Dec1);
                Assert.Equal("ユーザー名,\"A\",\"B\"\r\n\"u@p\",\"01:00:00\",\"03:00:00\"\r\n", log.Read("ユーザー毎使用時間.csv").Replace(Environment.NewLine, "\r\n"));
            }
        }

        [Fact]
        public void SpansAreClippedToThePeriod()
        {
            using (TestLog log = new TestLog(TestLog.Sample))
            {
                // With only Dec1, bob's span is clipped at midnight: 09:20 to 24:00 is 14:40.
                Analyze(log, Dec1, Dec1);
                Assert.Contains("\"bob@pc2\",\"14:40:00\"", log.Read("ユーザー毎使用時間.csv"));
                Assert.DoesNotContain("2026/12/02", log.Read("使用数.csv"));
                Analyze(log, Dec2, Dec2);
                // With only Dec2, 00:00 to 01:00 plus 09:00 to 10:30 gives 02:30.
                Assert.Contains("\"bob@pc2\",\"02:30:00\"", log.Read("ユーザー毎使用時間.csv"));
                // No denials fall on Dec2, and the denial report is then written empty, without a
                // header.
                Assert.Equal("", log.Read("拒否数.csv"));
            }
        }

        [Fact]
        public void FeatureOnlyDeniedDoesNotBreakTheCountReport()
        {
            using (TestLog log = new TestLog(
                " 9:00:00 (lmgrd) FlexNet Licensing (v11.16.2.0) started on myhost (linux) (12/1/2026)",
                " 9:05:00 (acme) DENIED: \"ZZZ\" u@p  (Licensed number of users already reached. (-4,342))",
                " 9:10:00 (acme) OUT: \"A\" u@p  ",
                "10:10:00 (acme) IN: \"A\" u@p  "))
            {
                Analyze(log, Dec1, Dec1);
                // The denied ZZZ feature is never checked out, so the count report has columns for
                // A alone.
                Assert.Equal("\"日付\",\"A(平均)\",\"A(最大)\"\r\n\"2026/12/01\",\"1.00\",\"1\"\r\n", log.Read("使用数.csv").Replace(Environment.NewLine, "\r\n"));
            }
        }

        [Fact]
        public void OptionSwitchesTakeTheNextArgument()
        {
            Options options = new Options();
            // An empty argument list parses but leaves the options invalid.
            Assert.True(options.ParseCommandLine(new string[0]));
            Assert.False(options.IsValid);
            // A stray value makes parsing fail, yet the switches before it are already applied,
            // and /outdir with no value leaves the folder null.
            Assert.False(options.ParseCommandLine(new[] { "/input", "a.log", "stray", "/outdir" }));
            Assert.Equal("a.log", options.LogPath);
            Assert.Null(options.OutputDirPath);
            // Later switches override earlier ones, and quotes around a value are stripped;
            // without /intFile the default name applies.
            Assert.True(options.ParseCommandLine(new[] { "/Input", "b.log", "-OUTDIR", "\"c d\"", "/input", "e.log" }));
            Assert.Equal("e.log", options.LogPath);
            Assert.Equal("c d", options.OutputDirPath);
            Assert.Equal("IntermediateAnalyze.log", options.IntermediateFileName);
        }
    }
}
