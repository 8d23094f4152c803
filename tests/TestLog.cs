/*
 * Gives each test a FlexNet-style debug log in a fresh temp folder and parses it the way the
 * programs do. It reads back the UTF-16 files written there and deletes the folder when disposed,
 * so each test must wrap it in using.
 */
using System;
using System.IO;
using System.Text;
using JalteTra;

namespace Tests
{
    /// <summary>A FlexNet debug log written to a folder of its own, parsed as the programs parse it.</summary>
    internal sealed class TestLog : IDisposable
    {
        /// <summary>
        /// Covers 12/1 and 12/2: the 01:00 line after 23:30 crosses midnight before the 12/2
        /// TIMESTAMP, and acme restarts at 08:00, closing carol's open VIEWER span.
        /// </summary>
        internal static readonly string[] Sample =
        {
            " 9:00:00 (lmgrd) FlexNet Licensing (v11.16.2.0 build 242433 x64_lsb) started on myhost (linux) (12/1/2026)",
            " 9:00:02 (acme) Server started on myhost for:\tCAD_PRO",
            " 9:00:03 (acme) TIMESTAMP 12/1/2026",
            " 9:05:00 (acme) DENIED: \"VIEWER\" carol@pc3  (Licensed number of users already reached. (-4,342))",
            " 9:10:00 (acme) OUT: \"CAD_PRO\" alice@pc1  ",
            " 9:20:00 (acme) OUT: \"CAD_PRO\" bob@pc2  ",
            "10:15:00 (acme) OUT: \"CAD_PRO\" alice@pc1  ",
            "11:00:00 (acme) IN: \"CAD_PRO\" alice@pc1  ",
            "12:00:00 (acme) IN: \"CAD_PRO\" alice@pc1  ",
            "13:00:00 (acme) DENIED: \"CAD_PRO\" carol@pc3  (Licensed number of users already reached. (-4,342))",
            "23:30:00 (acme) OUT: \"VIEWER\" carol@pc3  ",
            " 1:00:00 (acme) IN: \"CAD_PRO\" bob@pc2  ",
            " 2:00:00 (acme) TIMESTAMP 12/2/2026",
            " 8:00:00 (acme) Server started on myhost for:\tCAD_PRO",
            " 9:00:00 (acme) OUT: \"CAD_PRO\" bob@pc2  ",
            "10:30:00 (acme) IN: \"CAD_PRO\" bob@pc2  ",
        };

        /// <summary>
        /// A GUID folder per instance keeps tests from sharing files; Dir is fixed at construction,
        /// while LogPath is rebuilt from it on each read.
        /// </summary>
        internal string Dir { get; } = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        internal string LogPath { get { return Path.Combine(Dir, "lmgrd.log"); } }

        internal TestLog(params string[] lines)
        {
            Directory.CreateDirectory(Dir);
            File.WriteAllLines(LogPath, lines);
        }

        internal LicenseLog Parse()
        {
            LicenseLog log = new LicenseLog();
            // Parse fills the LicenseLog passed by ref and reports success; a false result throws,
            // so a test fails at the parse rather than on an empty report.
            if (!new LogFileParser().Parse(LogPath, ref log))
            {
                throw new InvalidOperationException("parse failed");
            }
            return log;
        }

        /// <summary>A file the program wrote, as UTF-16 text.</summary>
        internal string Read(string name)
        {
            return File.ReadAllText(Path.Combine(Dir, name), Encoding.Unicode);
        }

        public void Dispose()
        {
            // The recursive delete removes the log and every report written beside it.
            Directory.Delete(Dir, true);
        }
    }
}
