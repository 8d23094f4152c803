/*
 * Reads a license server log line by line and turns its events into LicenseLog entries. Each line
 * is split on spaces and tabs, and its first token is a time of day. That time is joined to a
 * running current date, which TIMESTAMP and start-up lines set and which moves one day forward
 * when a time is earlier than the previous one. OUT, IN, DENIED, shutdown and server restart lines
 * go to the LicenseLog given to Parse, which at the end also receives the last date and time seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace JalteTra
{
    class LogFileParser
    {
        private Symbols symbols = new Symbols();
        private List<Denied> deniedList = new List<Denied>();
        private char[] splitter = new char[] { ' ', '\t' };
        private DateTime CurrentDate = new DateTime();
        private DateTime CurrentTime = new DateTime();

        private LicenseLog logData;


        private string errorMessage;
        internal string ErrorMessage
        {
            get { return errorMessage; }
        }

        private string GetUserName(string line)
        {
            // line.TrimStart(splitter)だと、先頭のタブで切れ離されなくて狂う。
            line = line.TrimStart(new char[0]);
            // 4つめの空白の後からがユーザー名。
            int startPosition = 0;
            // Counts single spaces only, so runs of spaces each count. For 10:00:00 (v) OUT: "f"
            // u@h  (x) the text after four spaces is u@h  (x), which is cut at the double space to
            // u@h. Fewer than four spaces gives an empty name.
            for (int i = 0; i < 4; i++)
            {
                int n = line.IndexOf(' ', startPosition);
                if (n < 0)
                {
                    return "";
                }
                startPosition = n + 1;
            }
            return GetUnknownArgumentLineEnd(line.Substring(startPosition).TrimEnd(new char[0]));
        }
        /// <summary>
        /// Drops everything from the last double space on. With no double space, or one at position
        /// 0, the text is returned unchanged.
        /// </summary>
        private string GetUnknownArgumentLineEnd(string argLine)
        {
            string retv = argLine;
            int doubleSpaceIndex = retv.LastIndexOf("  ");
            if (doubleSpaceIndex > 0)
            {
                retv = retv.Substring(0, doubleSpaceIndex);
            }
            return retv;
        }
        /// <summary>
        /// Removes the first and last character; anything shorter than three characters yields an
        /// empty name.
        /// </summary>
        private string GetFeatureName(string featureNameEntry)
        {
            if (featureNameEntry.Length < 3)
            {
                return "";
            }
            return featureNameEntry.Substring(1, featureNameEntry.Length - 2);
        }
        /// <summary>
        /// Uses the same stripping as GetFeatureName: (vendor) becomes vendor.
        /// </summary>
        private string GetVendorName(string vendorNameEntry)
        {
            if (vendorNameEntry.Length < 3)
            {
                return "";
            }
            return vendorNameEntry.Substring(1, vendorNameEntry.Length - 2);

        }
        /// <summary>
        /// Used for TIMESTAMP lines; an unparsable date leaves CurrentDate unchanged.
        /// </summary>
        private bool GetCurrentDate(string dateString)
        {
            DateTime date;
            bool result = DateTime.TryParse(dateString, out date);
            if (result)
            {
                this.CurrentDate = date;
            }
            return result;
        }
        /// <summary>
        /// Matches lines whose fourth token is Licensing and which contain started on. The last
        /// token must be wrapped in parentheses and hold a parsable date; otherwise CurrentDate is
        /// kept.
        /// </summary>
        private bool GetCurrentDate(string[] args, string line)
        {
            bool result = false;
            // FlexNetライセンスのログ開始日時。
            if (String.Compare(args[3], "Licensing") == 0 && line.IndexOf("started on") > 1)
            {
                string lastArgument = args.Last();
                DateTime date;
                if (lastArgument.Length > 2 && lastArgument.StartsWith("(") && lastArgument.EndsWith(")") && DateTime.TryParse(lastArgument.Substring(1, lastArgument.Length - 2), out date))
                {
                    result = true;
                    this.CurrentDate = date;
                }
            }
            return result;
        }
        /// <summary>
        /// Adds the time token to CurrentDate. A token that is not a time yields the default
        /// DateTime with zero ticks.
        /// </summary>
        private DateTime GetDateTime(string timeString)
        {
            TimeSpan time;
            if (TimeSpan.TryParse(timeString, out time))
            {
                return CurrentDate + time;
            }
            return new DateTime();
        }
        /// <summary>
        /// A time of day earlier than the previous line's means midnight has passed, so CurrentDate
        /// moves ahead one day: 23:59:50 followed by 0:00:05 lands on the next date. Only the
        /// time-of-day part of the parsed value is used.
        /// </summary>
        private void CheckDayChanged(string timeString)
        {
            DateTime time;
            if (DateTime.TryParse(timeString, out time))
            {
                if (CurrentTime.Ticks != 0 && time.TimeOfDay < CurrentTime.TimeOfDay)
                {
                    CurrentDate = CurrentDate.AddDays(1);
                }
                CurrentTime = time;
            }
        }
        /// <summary>
        /// Needs at least six tokens, with the fourth and fifth being started and on in any letter
        /// case.
        /// </summary>
        private bool isRestartDaemon(string[] args)
        {
            if (args.Length < 6)
            {
                return false;
            }
            return String.Compare(args[3], "started", true) == 0 && String.Compare(args[4], "on", true) == 0;
        }
        private bool RestartDaemon(string name, DateTime time)
        {
            return this.logData.AddResetLicenseEntry(name, time);
        }
        /// <summary>
        /// CheckDayChanged runs before any entry is built, so a line just past midnight already
        /// gets the new date. Lines of three tokens or fewer are skipped without updating the time.
        /// Every line returns true, so parsing stops only on an exception.
        /// </summary>
        private bool ParseLine(string line)
        {
            string[] arguments = line.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
            if (arguments.Length > 3)
            {
                CheckDayChanged(arguments[0]);
                // A line ending in (SHUTDOWN) is recorded as a shutdown whatever its third token
                // is.
                if (arguments.Last() == "(SHUTDOWN)")
                {
                    this.logData.AddShutDownEntry(GetUserName(line), GetVendorName(arguments[1]), GetFeatureName(arguments[3]), GetDateTime(arguments[0]));
                    return true;
                }
                switch (arguments[2])
                {
                    case "OUT:":
                        this.logData.AddGetLicenseEntry(GetUserName(line), GetVendorName(arguments[1]), GetFeatureName(arguments[3]), GetDateTime(arguments[0]));
                        break;
                    case "IN:":
                        this.logData.AddReturnLicenseEntry(GetUserName(line), GetVendorName(arguments[1]), GetFeatureName(arguments[3]), GetDateTime(arguments[0]));
                        break;
                    case "DENIED:":
                        this.logData.AddDeniedEntry(GetUserName(line), GetVendorName(arguments[1]), GetFeatureName(arguments[3]), GetDateTime(arguments[0]));
                        break;
                    case "TIMESTAMP":
                        GetCurrentDate(arguments[3]);
                        break;
                    case "FlexNet":
                        GetCurrentDate(arguments, line);
                        break;
                    case "Server":
                        if (isRestartDaemon(arguments))
                        {
                            RestartDaemon(GetVendorName(arguments[1]), GetDateTime(arguments[0]));
                        }
                        break;
                }
            }
            return true;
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
        int progressPercentage = 0;
        /// <summary>
        /// Raises Progress only when the whole-number percentage changes; a max of zero raises
        /// nothing.
        /// </summary>
        private void TellProgress(long current, long max)
        {
            if (max > 0)
            {
                int n = (int)((current * 100) / max);
                if (this.progressPercentage != n)
                {
                    this.OnProgress(new ProgressEventArgs(n));
                    this.progressPercentage = n;
                }
            }
        }

        internal bool Parse(string logFilePath, ref LicenseLog logData)
        {
            this.progressPercentage = 0;
            this.logData = logData;
            try
            {
                // ReadWrite sharing lets the log be read while another process still has it open
                // for writing.
                using (FileStream fs = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    long fileSize = fs.Length;

                    // Encoding.Default applies unless the file starts with a byte-order mark.
                    using (StreamReader sr = new StreamReader(fs, Encoding.Default, true))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            // fs.Position shows how far StreamReader has buffered, so progress
                            // moves in buffer-sized steps ahead of the line being parsed.
                            long current = fs.Position;
                            TellProgress(current, fileSize);
                            if (!ParseLine(line))
                            {
                                return false;
                            }
                        }
                        // Built from the running date and the last parsed time rather than from
                        // the last event. LicenseLog uses it to close uses still open at the end
                        // of the log.
                        logData.LogLastTime = this.CurrentDate + this.CurrentTime.TimeOfDay;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including a missing file, ends parsing with false and keeps the
                // exception's message. Entries already added stay in logData.
                this.errorMessage = e.Message;
                return false;
            }
            return true;
        }
    }
}
